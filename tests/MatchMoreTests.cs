/*
 * Checks a running match. Match() opens home and calls ClickControl.ClickHome 2, and the tests
 * then place enemies, the player and props by hand and step time with "wait" commands or single
 * Host.Frame calls. The tests cover power-ups and mana, death with the revive offer and score
 * panel, pause and the debug keys, scene navigation, home menu tweens, crates and TNT, traps, the
 * chain link and the PathFollower. Props are looked up by exact name in Host.Objects, so a null
 * from Prop means no object of that name is listed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchMoreTests
{
    /// <summary>
    /// Polls up to 40 times 0.25 s, so 10 s, for a first enemy. If none has spawned, indexing the
    /// empty list throws and the test fails there.
    /// </summary>
    internal static StickmanAI AnEnemy(Play play)
    {
        for (int i = 0; i < 40 && Play.Enemies().Count == 0; i++) play.Do("wait 0.25");
        return Play.Enemies()[0];
    }

    /// <summary>
    /// Returns the first listed object with exactly this name, or null; inactive objects count too.
    /// </summary>
    static GameObject Prop(string name) { return Host.Objects().FirstOrDefault(o => o.name == name); }

    /// <summary>
    /// The returned session belongs to the caller, who disposes it with using.
    /// </summary>
    static Play Match()
    {
        var play = new Play();
        play.Do("wait 0.1", "call ClickControl.ClickHome 2", "wait 1");
        return play;
    }

    [Fact]
    public void PowerUpsCostManaAndRunForTheirTime()
    {
        using var play = Match();
        var enemy = AnEnemy(play);
        int mana = int.Parse(Play.Text("Txt_mana"));
        // Every enemy is put 4 units left of the player, so the turret has targets at once and
        // their summed HP must drop within a second.
        foreach (var e in Play.Enemies()) e.transform.position = Play.Player.transform.position + new Vector3(-4, 0);
        play.Do("click buttonxx0");
        // The first power-up button takes 15 mana as soon as it is clicked.
        Assert.Equal((mana - 15).ToString(), Play.Text("Txt_mana"));
        play.Do("wait 0.1");
        Assert.True(Play.Shown("MachineGun") && Play.Shown("buttonAlpha0"));
        var enemies = Play.Enemies();
        // The enemies are placed again after the wait, since more may have spawned or moved in the
        // meantime.
        foreach (var e in enemies) e.transform.position = Play.Player.transform.position + new Vector3(-4, 0);
        float hp = enemies.Sum(e => e.HP);
        play.Do("wait 1");
        Assert.True(enemies.Sum(e => e.HP) < hp);

        play.Do("click buttonxx1");
        var bomb = Host.Objects().First(o => o.name == "Bomb(Clone)" && o.activeInHierarchy);
        // The bomb appears one unit above the player, checked to one decimal place.
        Assert.Equal(Play.Player.transform.position.y + 1, bomb.transform.position.y, 1);
        var target = AnEnemy(play);
        // A target put one unit under the bomb must be dead within 0.3 s.
        target.transform.position = bomb.transform.position + new Vector3(0, -1);
        play.Do("wait 0.3");
        Assert.True(target.HP <= 0);

        // While objBattu is shown, a 30-point hit leaves HP at 100.
        play.Do("click buttonxx2");
        Assert.True(Play.Shown("objBattu"));
        StickmanControl.HP = 100;
        StickmanControl.instance.GetHitPlay(30, 0, 0);
        Assert.Equal(100, StickmanControl.HP);
        play.Do("wait 6");
        // Six seconds on, the first button's fill is between 0.4 and 0.7, so it is still
        // recharging, and both the gun and the shield have ended.
        Assert.InRange(GameObject.Find("buttonAlpha0").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.4f, 0.7f);
        Assert.False(Play.Shown("MachineGun"));
        Assert.False(Play.Shown("objBattu"));

        // 15 + 12 + 15 spent, +1 every 5 s: too little left for the turret
        Assert.InRange(mana - 42, int.Parse(Play.Text("Txt_mana")) - 2, int.Parse(Play.Text("Txt_mana")));
        // Clicking with too little mana changes neither the mana nor the gun, and five seconds
        // later mana rises by exactly one.
        mana = int.Parse(Play.Text("Txt_mana"));
        play.Do("click buttonxx0");
        Assert.Equal(mana.ToString(), Play.Text("Txt_mana"));
        Assert.False(Play.Shown("MachineGun"));
        play.Do("wait 5");
        Assert.Equal((mana + 1).ToString(), Play.Text("Txt_mana"));
    }

    [Fact]
    public void FirstDeathOffersARevive()
    {
        using var play = Match();
        // Some movement and a power-up come first, so the death happens mid-action. A 1000-point
        // hit then kills outright.
        play.Do("wait 2", "axis axis1 1", "wait 1", "axis axis1 0", "click buttonxx0");
        StickmanControl.instance.GetHitPlay(1000, 0, 0);
        Assert.True(StickmanControl.instance.boolplayDie);
        Assert.Equal("die1", StickmanControl.instance.anim_char.state.GetCurrent(0).AnimationName);
        Assert.Equal("0", Play.Text("Txt_HP"));
        // The revive panel appears between 1.9 s and 2.3 s after death, with its countdown at 5.
        play.Do("wait 1.9");
        Assert.False(Play.Shown("objClose0"));
        play.Do("wait 0.4");
        Assert.True(Play.Shown("objClose0"));
        Assert.Equal("5", Play.Text("timerunx"));
        // Accepting plays a rewarded ad, then revives the player with full 100 HP and 50 mana,
        // within 0.3 units of the start position on x.
        play.Do("call ClickControl.ClickClose_Win 0", "wait 0.1");
        Assert.Contains("rewarded ad", play.Output());
        Assert.False(Play.Shown("objClose0"));
        Assert.False(StickmanControl.instance.boolplayDie);
        Assert.Equal("100", Play.Text("Txt_HP"));
        Assert.Equal("50", Play.Text("Txt_mana"));
        Assert.InRange(Play.Player.transform.position.x - Controll_game.instance.positionChar.position.x, -0.3f, 0.3f);
    }

    [Fact]
    public void LosingShowsTheScorePanelAndASecondDeathResetsTheMaps()
    {
        using var play = Match();
        // The score panel must show the stored best score, 4, after the revive is declined with
        // ClickClose_Win 1.
        PlayerPrefs.SetInt("BestScore", 4);
        play.Do("wait 2");
        StickmanControl.instance.GetHitPlay(1000, 0, 0);
        play.Do("wait 2.1", "call ClickControl.ClickClose_Win 1", "wait 0.1");
        Assert.True(Play.Shown("objWIn0") && Play.Shown("objWIn3"));
        Assert.Equal("4", Play.Text("objWIn1"));

        using var again = Match();
        // WaveMap is set to a nonzero value so that its reset to 0 can be seen.
        PlayerPrefs.SetInt("WaveMap", 3);
        again.Do("wait 2");
        StickmanControl.instance.GetHitPlay(1000, 0, 0);
        // 8.5 s is enough for the 2 s delay plus the revive countdown.
        again.Do("wait 8.5");
        // the countdown ran out: the same score panel
        Assert.True(Play.Shown("objWIn0"));
        again.Do("call ClickControl.ClickClose_Win 0", "wait 0.1");
        // After ClickClose_Win 0, the next death sets WaveMap to 0 at once, and objWIn6 is shown
        // 2.1 s later.
        StickmanControl.instance.GetHitPlay(1000, 0, 0);
        Assert.Equal(0, PlayerPrefs.GetInt("WaveMap"));
        again.Do("wait 2.1");
        Assert.True(Play.Shown("objWIn6"));
    }

    [Fact]
    public void PauseResumeAndThePreGamePanel()
    {
        using var play = Match();
        // Button 4 pauses: timeScale goes to 0 and Time.time stays the same through a wait.
        play.Do("wait 1", "call ClickControl.ClickHome 4");
        Assert.Equal(0, Time.timeScale);
        float t = Time.time;
        play.Do("wait 1");
        Assert.Equal(t, Time.time);
        play.Do("call ClickControl.ClickHome 5");
        Assert.Equal(1, Time.timeScale);
        // Button 6 pauses and fills the pre-game panel with 100 HP, 50 MP and the gun in idle1.
        // Button 10 resumes with the first joystick shown.
        play.Do("call ClickControl.ClickHome 6");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("100", Play.Text("Txt_HPSetting"));
        Assert.Equal("50", Play.Text("Txt_MPSetting"));
        Assert.Equal("idle1", Controll_game.instance.SkeleGun.GetComponent<Animator>().state);
        play.Do("call ClickControl.ClickHome 10");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Shown("Joyx0"));
        // Debug keys: Q halves the time scale, B sets the coins to 7000, and P moves decor0. P is
        // pressed up to five times because one press may leave it in place.
        play.Do("key Q");
        Assert.Equal(0.5f, Time.timeScale);
        play.Do("key B");
        Assert.Equal(7000, Scrpit_Coin.instance.coin);
        var decor = Prop("decor0").transform.position;
        for (int i = 0; i < 5 && Prop("decor0").transform.position == decor; i++) play.Do("key P");
        Assert.NotEqual(decor, Prop("decor0").transform.position);
    }

    [Theory]
    [InlineData("call ClickControl.ClickHome 0", "home")]
    [InlineData("call ClickControl.ClickClose_Win 2", "home")]
    [InlineData("call ClickControl.ClickClose_Win 7", "home")]
    [InlineData("call ClickControl.ClickClose_Win 3", "main")]
    [InlineData("call ClickControl.ClickClose_Win 6", "main")]
    [InlineData("key Escape", "home")]
    [InlineData("key C", "main")]
    public void NavigationLoadsTheScene(string command, string scene)
    {
        using var play = Match();
        PlayerPrefs.SetInt("WaveMap", 2);
        var game = Controll_game.instance;
        // Each command must have loaded the expected scene within 1.5 s. Loading main must give a
        // new Controll_game instance.
        play.Do(command, "wait 1.5");
        Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(scene == "home" || Controll_game.instance != game);
        // Only ClickClose_Win 3 and 7 must clear the WaveMap value of 2 set above.
        if (command.EndsWith(" 3") || command.EndsWith(" 7")) Assert.Equal(0, PlayerPrefs.GetInt("WaveMap"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void HomeKeysPlayTheMenuTweens()
    {
        using var play = new Play();
        // Alpha1 stops the first menu animation, starts the sixth and shrinks UINGU[0] to zero
        // scale. Alpha2 restores its scale to one, and Alpha3 starts the first animation again.
        play.Do("wait 1", "key Alpha1");
        var home = Controll_Home.instance;
        Assert.False(home.UIAnim[0].GetComponent<UIAnimation>().enabled);
        Assert.True(home.UIAnim[5].GetComponent<UIAnimation>().enabled);
        play.Do("wait 1");
        Assert.Equal(Vector3.zero, home.UINGU[0].transform.localScale);
        play.Do("key Alpha2", "wait 1");
        Assert.Equal(Vector3.one, home.UINGU[0].transform.localScale);
        play.Do("key Alpha3");
        Assert.True(home.UIAnim[0].GetComponent<UIAnimation>().enabled);
    }

    [Fact]
    public void CrateBreaksAndTntBlastKillsTheEnemiesInReach()
    {
        using var play = Match();
        var enemy = AnEnemy(play);
        var tnt = Prop("TNT");
        // Screen point (1280, 576) is the right edge, 80 percent up a 1280×720 screen. The crate
        // must be gone within 3 s of the touch.
        play.Do("touch 1280 576", "wait 0.1");
        Assert.NotNull(Prop("crate"));
        for (int i = 0; i < 30 && Prop("crate") != null; i++) play.Do("wait 0.1");
        Assert.Null(Prop("crate"));
        // The enemy stands 1.5 units from the TNT, which must be inside the blast reach.
        enemy.transform.position = tnt.transform.position + new Vector3(1.5f, 0);
        play.Do("wait 0.5", "untouch");
        Assert.Null(Prop("TNT"));
        Assert.True(enemy.HP <= 0);
    }

    [Fact]
    public void SpikesLaserTrapAndRollingItem()
    {
        using var play = Match();
        play.Do("wait 1");
        var player = Play.Player;
        player.transform.position = Prop("spikes").transform.position;
        play.Do("wait 1");
        // One second on the spikes leaves the player with 93 to 97 HP.
        Assert.InRange(StickmanControl.HP, 93, 97);

        var laser = Prop("laser").GetComponent<Script_gunlaze>();
        var seen = new HashSet<string>();
        // 80 samples over 8 s must see exactly three states: idle, warning and firing. Warning and
        // firing are never seen together.
        for (int i = 0; i < 80; i++)
        {
            play.Do("wait 0.1");
            seen.Add((laser.sos.activeSelf ? "warn" : "") + (laser.lineLZ.activeSelf ? "fire" : ""));
            // the warning beeps, the beam's loop sound plays while it fires
            if (laser.sos.activeSelf) Assert.Equal("canhbao", controll_sound.instance.effectSourse.lastOneShot.name);
            Assert.Equal(laser.lineLZ.activeSelf, controll_sound.instance.Itemlaze.isPlaying);
        }
        Assert.Equal(new HashSet<string> { "", "warn", "fire" }, seen);

        var trap = Prop("deadbox").transform;
        float min = float.MaxValue, max = float.MinValue;
        // The trap's x range over 3 s must exceed 2 units.
        for (int i = 0; i < 30; i++) { play.Do("wait 0.1"); min = System.Math.Min(min, trap.position.x); max = System.Math.Max(max, trap.position.x); }
        Assert.True(max - min > 2);

        var roll = Prop("rollingItem");
        var enemy = AnEnemy(play);
        float hp = enemy.HP;
        // The enemy is pinned under the rolling item every frame, for at most 40 frames, until the
        // item hits it.
        for (int i = 0; i < 40 && enemy.HP == hp; i++)
        {
            enemy.transform.position = roll.transform.position + new Vector3(0, -0.5f);
            Host.Frame();
        }
        Assert.True(enemy.HP < hp);
        // a hit that does not kill shows its damage too
        Assert.Contains(Host.Objects(), o => o.activeInHierarchy && o.name == "textDame(Clone)" && o.GetComponent<TextMesh>().text == "-5");
    }

    [Fact]
    public void AShotChainLinkFallsFreeAndTheFollowerWalksToThePlayer()
    {
        using var play = Match();
        var follower = Prop("PathFollower").transform;
        float x = follower.position.x;
        play.Do("wait 1");
        // The follower must walk more than one unit right in its first second.
        Assert.True(follower.position.x > x + 1);

        var link = Prop("link");
        Vector3 at = link.transform.position;
        // The player is put 3 units left of the link so the camera moves near it before the link's
        // screen point is worked out.
        Play.Player.transform.position = new Vector3(at.x - 3, 2);
        play.Do("wait 1");
        // the screen point of the link, from the camera as it stands
        var cam = Camera.main;
        // An orthographic camera shows 2·size units of height and that times the aspect of width.
        // With size 5, a link 2 units right of the camera gives 2 / 17.78 = 0.1125, then 0.6125,
        // then 784 px.
        float aspect = 1280f / 720f, sx = ((at.x - cam.transform.position.x) / (2 * cam.orthographicSize * aspect) + 0.5f) * 1280;
        float sy = ((at.y - cam.transform.position.y) / (2 * cam.orthographicSize) + 0.5f) * 720;
        play.Do("touch " + sx + " " + sy, "wait 0.5", "untouch", "wait 1");
        Assert.Null(link.transform.parent);
        // The shot link must leave its parent and drop more than 2 units.
        Assert.True(link.transform.position.y < at.y - 2);

        // from the platform the follower jumps down onto the waypoint below, then walks on
        var walker = follower.GetComponent<PathFollower>();
        Play.Player.transform.position = new Vector3(20, 2);
        // The follower is on the platform and the player is at (20, 2). Within 3 s the follower
        // must reach y 2 and stand between x 17 and 19.
        follower.position = new Vector3(4, 5.25f);
        play.Do("wait 3");
        Assert.Equal(2, follower.position.y, 2);
        Assert.InRange(follower.position.x, 17, 19);
        // the player comes close mid-jump, then goes away again
        follower.position = new Vector3(4, 5.25f);
        // Frames are run until the follower is mid-jump. The player is then moved onto it for a
        // single frame and away again, and the follower must still end in the same place.
        for (int i = 0; i < 50 && !walker.isJumping; i++) Host.Frame();
        Host.Frame();
        Play.Player.transform.position = follower.position;
        Host.Frame();
        Play.Player.transform.position = new Vector3(20, 2);
        play.Do("wait 4");
        Assert.Equal(2, follower.position.y, 2);
        Assert.InRange(follower.position.x, 17, 19);

        // a follower below the lowest waypoint, or a player below them all, still plans its way
        follower.position = new Vector3(10, 0.5f);
        play.Do("wait 2");
        foreach (var point in AIPath.instance.lstPoint) point.transform.position += new Vector3(0, 0.5f);
        follower.position = new Vector3(4, 5.25f);
        play.Do("wait 2");
        Assert.Empty(Host.errors);
    }
}
