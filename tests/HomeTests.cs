/*
 * Checks the home scene end to end. Each test builds a Play session, advances it with command
 * strings such as "wait", "click", "call" and "key", then asserts on named scene objects,
 * singleton instances, PlayerPrefs and files in the session's save directory. A call to
 * play.Start() in the middle of a test begins the scene again on the same saved state, so the
 * asserts after it check what was kept.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    /// <summary>
    /// GameObject.Find returns only active objects, so the named image must be active when this is
    /// called.
    /// </summary>
    static Image Image(string name) { return GameObject.Find(name).GetComponent<Image>(); }

    [Fact]
    public void StartShowsSavedCoinsPlacesPreviewLevelAndWakesBotsOneASecond()
    {
        using var play = new Play();
        play.Do("wait 0.1");
        // The preview level number must lie in 1..60, and a clone of that level must be in the
        // scene.
        int rd = LoadingScene.instance.rdALl;
        Assert.InRange(rd, 1, 60);
        Assert.NotNull(GameObject.Find("Level" + rd + "(Clone)"));
        // The background index comes from bands of rd: 1–21 gives 0, 22–41 gives 1, 42–52 gives 2
        // and 53–60 gives 3, so rd 45 expects "imgBG2" to be shown.
        Assert.True(Play.Shown("imgBG" + (rd <= 21 ? 0 : rd <= 41 ? 1 : rd <= 52 ? 2 : 3)));
        Assert.True(Find<UIAnimation>().enabled);
        // At 0.7 s bot 2 stands on the first spawn point, the player figure stands on positionChar
        // and bot 1 is still asleep; one second later bot 1 is awake and bot 2 has gone.
        play.Do("wait 0.6");
        var ai = controllHomeAI.instance;
        Assert.Equal(ai.spawnPointsx[0].position, ai.AIobj[2].transform.position);
        Assert.Equal(ai.positionChar.position, ai.charPlay.transform.position);
        Assert.False(ai.AIobj[1].activeSelf);
        play.Do("wait 1");
        Assert.True(ai.AIobj[1].activeSelf);
        Assert.False(ai.AIobj[2].activeSelf);
        play.Do("wait 3");
        Assert.True(ai.AIobj[4].activeSelf);
        Assert.False(ai.AIobj[0].activeSelf);

        // The coins are saved before the restart, so the new scene must read 250 back from storage
        // into its label.
        Scrpit_Coin.instance.coin = 250;
        Scrpit_Coin.instance.saveCoin();
        play.Start();
        play.Do("wait 0.1");
        Assert.Equal("250", Play.Text("thisText"));
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Thin wrapper, so the asserts can call Find&lt;T&gt;() directly.
    /// </summary>
    static T Find<T>() where T : Component { return Play.Find<T>(); }

    [Fact]
    public void DailyRewardPaysOncePerDayAndSavesTheDay()
    {
        using var play = new Play();
        play.Do("wait 0.1");
        Assert.True(Play.Shown("OBJ_Daily"));
        // The first claim on a fresh save pays 100 coins, closes the panel, sets Daily_day to 1
        // and writes today's date to save_Day.txt.
        play.Do("click sprite_dailyAll", "wait 0.1");
        Assert.Equal(100, Scrpit_Coin.instance.coin);
        Assert.False(Play.Shown("OBJ_Daily"));
        Assert.Equal(1, PlayerPrefs.GetInt("Daily_day"));
        Assert.True(File.Exists(Path.Combine(play.SaveDir, "save_Day.txt")));

        // After a restart on the same day the panel stays closed and no second payment is made.
        play.Start();
        play.Do("wait 0.1");
        Assert.False(Play.Shown("OBJ_Daily"));
        Assert.Equal(100, Scrpit_Coin.instance.coin);
    }

    [Fact]
    public void DailyRewardOfALaterDayAndTheEndOfTheRow()
    {
        using var play = new Play();
        // The claim is saved as made yesterday with day 2 done, so this claim is day 3. It pays
        // 300, which matches 100 per day number, as day 1 paid 100.
        File.WriteAllText(Path.Combine(play.SaveDir, "save_Day.txt"), DateTime.Now.AddDays(-1).ToString());
        PlayerPrefs.SetInt("Daily_day", 2);
        play.Start();
        play.Do("wait 0.1", "click sprite_dailyAll");
        Assert.Equal(300, Scrpit_Coin.instance.coin);
        Assert.Equal(3, PlayerPrefs.GetInt("Daily_day"));

        File.WriteAllText(Path.Combine(play.SaveDir, "save_Day.txt"), DateTime.Now.AddDays(-1).ToString());
        // With day 5 already claimed the row has ended, so no panel appears even though a day has
        // passed.
        PlayerPrefs.SetInt("Daily_day", 5);
        play.Start();
        play.Do("wait 0.1");
        Assert.False(Play.Shown("OBJ_Daily"));

        // a missed calendar day starts the row again, even within 48 hours
        File.WriteAllText(Path.Combine(play.SaveDir, "save_Day.txt"), DateTime.Today.AddDays(-1).AddSeconds(-1).ToString());
        // The saved time is one second before yesterday's midnight, so two calendar days back. The
        // row restarts at day 1 and pays 100, taking 300 coins to 400.
        PlayerPrefs.SetInt("Daily_day", 2);
        play.Start();
        play.Do("wait 0.1", "click sprite_dailyAll");
        Assert.Equal(400, Scrpit_Coin.instance.coin);
        Assert.Equal(1, PlayerPrefs.GetInt("Daily_day"));
    }

    [Fact]
    public void DailyRewardDoubledThroughTheAd()
    {
        using var play = new Play();
        // endDaily 1 takes the ad path and pays double the day-1 amount, so 200, and shows 200 on
        // DailyCoin1.
        play.Do("wait 0.1", "call ClickControl.endDaily 1", "wait 0.1");
        Assert.Contains("rewarded ad", play.Output());
        Assert.Equal(200, Scrpit_Coin.instance.coin);
        Assert.Equal("200", Play.Text("DailyCoin1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Daily_day"));
        // The panel closes within half a second, and the coin display is hidden about three
        // seconds later.
        play.Do("wait 0.5");
        Assert.False(Play.Shown("OBJ_Daily"));
        play.Do("wait 3");
        Assert.False(Play.Shown("DailyCoin0"));
    }

    [Fact]
    public void GiftCountsDownThenPaysMoreEachTime()
    {
        using var play = new Play();
        // The gift countdown starts at five minutes; 2 s in it reads 00:04:59.
        play.Do("wait 2");
        Assert.Equal("00:04:59", Play.Text("txtNhanqua"));
        // A click while the countdown runs pays nothing, and the button stays disabled until the
        // timer reaches zero.
        play.Do("click buttClick", "wait 299");
        Assert.False(GameObject.Find("buttClick").GetComponent<Button>().enabled);
        play.Do("wait 1");
        Assert.Equal(0, Scrpit_Coin.instance.coin);
        Assert.Equal("00:00:00", Play.Text("txtNhanqua"));
        play.Do("click buttClick");
        Assert.Equal(30, Scrpit_Coin.instance.coin);
        Assert.Equal("30", Play.Text("TxtCoinGift"));
        // The first gift paid 30. Once the payment shows, the countdown starts again above five
        // minutes. The second gift pays 40, taking the total to 70.
        play.Do("wait 3.1");
        Assert.False(Play.Shown("ObjCoinGift"));
        Assert.Equal("00:05:03", Play.Text("txtNhanqua"));
        play.Do("wait 310", "click buttClick");
        Assert.Equal(70, Scrpit_Coin.instance.coin);
        Assert.Equal("40", Play.Text("TxtCoinGift"));
        play.Do("wait 1");
        Assert.Equal("00:05:10", Play.Text("txtNhanqua"));
    }

    [Fact]
    public void SoundAndMusicSwitchesFlipAndHoldAfterARestart()
    {
        using var play = new Play();
        play.Do("wait 0.1");
        Assert.False(controll_sound.instance.musicOff);
        // Each switch flips its own flag and swaps its icon to img_Off.
        play.Do("call ClickControl.sound1", "call ClickControl.music1");
        Assert.True(controll_sound.instance.effectOff);
        Assert.True(controll_sound.instance.musicOff);
        Assert.Equal("img_Off", Image("clickSound").sprite.name);
        Assert.Equal("img_Off", Image("clickMusic").sprite.name);

        // Both settings survive a restart. After music is turned back on, the next restart keeps
        // music on and effects off, so each flag is saved on its own.
        play.Start();
        play.Do("wait 0.1");
        Assert.True(controll_sound.instance.effectOff);
        Assert.True(controll_sound.instance.musicOff);
        Assert.Equal("img_Off", Image("clickMusic").sprite.name);
        play.Do("call ClickControl.music1");
        Assert.Equal("img_On", Image("clickMusic").sprite.name);

        play.Start();
        play.Do("wait 0.1");
        Assert.False(controll_sound.instance.musicOff);
        Assert.True(controll_sound.instance.effectOff);
    }

    [Fact]
    public void JoystickAndLanguageLabelsCycle()
    {
        using var play = new Play();
        // With two joystick modes, argument 1 steps forward and 0 steps back, wrapping both ways:
        // JOY 1 → JOY 2 → JOY 1 → JOY 2.
        play.Do("wait 0.1", "call scrpit_setting.clickcontrollJoy 1");
        Assert.Equal("JOY 2", Play.Text("txtcontrolJoy"));
        play.Do("call scrpit_setting.clickcontrollJoy 1");
        Assert.Equal("JOY 1", Play.Text("txtcontrolJoy"));
        play.Do("call scrpit_setting.clickcontrollJoy 0");
        Assert.Equal("JOY 2", Play.Text("txtcontrolJoy"));
        // The language label starts at langg3. Two steps forward wrap from 4 to 1, and one step
        // back from 1 wraps to 4.
        Assert.Equal("langg3", Play.Text("txtcontrolLang"));
        play.Do("call scrpit_setting.clickcontrollLang 1", "call scrpit_setting.clickcontrollLang 1");
        Assert.Equal("langg1", Play.Text("txtcontrolLang"));
        play.Do("call scrpit_setting.clickcontrollLang 0");
        Assert.Equal("langg4", Play.Text("txtcontrolLang"));

        // the joystick chosen at home is the one shown in the match
        play.Do("call ClickControl.ClickHome 2", "wait 2");
        // Mode JOY 2 chosen at home must show joystick Joyx1 in the match and hide Joyx0.
        Assert.True(Play.Shown("Joyx1"));
        Assert.False(Play.Shown("Joyx0"));
        // Each vibration click toggles the icon between img_Viboff and img_Vibon.
        play.Do("call Controll_game.clickVib");
        Assert.Equal("img_Viboff", Image("obj_Vib").sprite.name);
        play.Do("call Controll_game.clickVib");
        Assert.Equal("img_Vibon", Image("obj_Vib").sprite.name);
    }
}
