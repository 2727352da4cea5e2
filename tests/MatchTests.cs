/*
 * Drives the game through Play's text commands ("wait", "call", "key", "touch", "axis", "button")
 * and checks the match scene. It covers the starting values, the wave tables, player movement and
 * shooting, enemy spawning, chasing and ledge jumps, kills with score, experience and coins,
 * level-up, clearing a map, and how enemy health and coin drops scale with progress. Most tests
 * enter the match through the Match helper, while others set saved progress between home start-up
 * and the match. Assertions read UI text by object name and singleton fields after simulated
 * waits, so the order of commands and waits decides what each check sees.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{

    /// <summary>Home, then a match: ClickHome 2 and the fade.</summary>
    static Play Match(params string[] homeCommands)
    {
        // The constructor starts the program at once; the caller owns the returned Play and
        // disposes it, which restores the console and removes its save folder.
        var play = new Play();
        // Gives the home scene a first short stretch of simulated time before the home commands
        // run against it.
        play.Do("wait 0.1");
        play.Do(homeCommands);
        play.Do("call ClickControl.ClickHome 2", "wait 1");
        return play;
    }

    [Fact]
    public void MatchStartsWithTheSelectedCharacterLevelAndWaveTable()
    {
        // The home commands select character 1 and upgrade it once before the match.
        using var play = Match("key B", "call ClickControl.clickChar 1", "call ClickControl.Updatechar");
        Assert.Equal("main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        int rd = LoadingScene.instance.rdALl;
        Assert.NotNull(GameObject.Find("Level" + rd + "(Clone)"));
        // The background follows the level index in tiers: 1 to 21 picks bgObj0, 22 to 41 bgObj1,
        // 42 to 52 bgObj2, and anything higher bgObj3, so rd 30 expects bgObj1.
        Assert.True(Play.Shown("bgObj" + (rd <= 21 ? 0 : rd <= 41 ? 1 : rd <= 52 ? 2 : 3)));
        // character 1 at level 1: HP 120 + 10, MP 60 + (int)2.5
        Assert.Equal("130", Play.Text("Txt_HP"));
        Assert.Equal("130", Play.Text("Txt_HPOld"));
        Assert.Equal("62", Play.Text("Txt_mana"));
        Assert.Equal("1", Play.Text("Txt_LV"));
        var game = Controll_game.instance;
        // The map's enemy total is the sum of every wave's count in the wave table.
        Assert.Equal(game.slwaveJson.Sum(), Controll_map.instance.SL_EnemyMap);
        // The wave banner is hidden at match start and appears within the next three seconds,
        // reading wave 1 of the table's wave count.
        Assert.False(Play.Shown("notificationWave"));
        play.Do("wait 3");
        Assert.True(Play.Shown("notificationWave"));
        Assert.Equal("1", Play.Text("txt_notification"));
        Assert.Equal(game.slwaveJson.Count.ToString(), Play.Text("txt_notificationAll"));
        // Any error the host logged during the run fails the test.
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void WaveRowsGrowHarderAndTheMatchReadsTheSavedRow()
    {
        // A bare Loading component is enough to query GetInfoWave(set, row, wave) for waves 1 to
        // 7.
        var table = new GameObject("table").AddComponent<Loading>();
        for (int set = 1; set <= 3; set++)
            for (int row = 1; row < 5; row++)
            {
                // Each set 1 to 3 compares rows 1 to 4 with the following row: the next row's
                // total enemies must be strictly larger, and its count of non-empty waves must not
                // shrink.
                var now = Enumerable.Range(1, 7).Select(w => table.GetInfoWave(set, row, w)).ToList();
                var next = Enumerable.Range(1, 7).Select(w => table.GetInfoWave(set, row + 1, w)).ToList();
                Assert.True(next.Sum() > now.Sum());
                Assert.True(next.Count(c => c > 0) >= now.Count(c => c > 0));
                Assert.DoesNotContain(0, now.TakeWhile(c => c > 0).Skip(now.Count(c => c > 0)));
            }

        // Built without Match because the saved progress has to be set after home starts and
        // before the match is entered.
        using var play = new Play();
        // Progress 9 is written both to the saved WaveMap and to the loader's intWave, so the
        // match reads it from either place.
        PlayerPrefs.SetInt("WaveMap", 9);
        Controll_game game = null;
        play.Do("wait 0.1");
        LoadingScene.instance.intWave = 9;
        PlayerPrefs.SetInt("WaveMap", 9);
        play.Do("call ClickControl.ClickHome 2", "wait 1");
        game = Controll_game.instance;
        // saved progress past 4 stays on row 5: seven waves
        Assert.Equal(7, game.slwaveJson.Count);
        // The wave label shows the saved progress itself, not the row it maps to.
        Assert.Equal("9", Play.Text("Txt_wave"));
    }

    [Fact]
    public void PlayerMovesJumpsDashesAndShootsWithReload()
    {
        // No home commands, so the match runs with whatever character and gun a fresh save gives.
        using var play = Match();
        play.Do("wait 0.5");
        var body = Play.Player.transform;
        float x = body.position.x, y = body.position.y;
        // Holding axis1 for one second should cover about 5 units; the 4.5 to 5.5 range absorbs
        // frame timing.
        play.Do("axis axis1 1", "wait 1", "axis axis1 0");
        Assert.InRange(body.position.x - x, 4.5f, 5.5f);
        // A 0.3 s push on Vertical lifts the body more than a unit, and 1.5 s later it is back at
        // its starting height to two decimals.
        play.Do("axis Vertical 1", "wait 0.3", "axis Vertical 0");
        Assert.True(body.position.y > y + 1);
        play.Do("wait 1.5");
        Assert.Equal(y, body.position.y, 2);
        x = body.position.x;
        // Two JumpLeft presses must carry the body both left (more than 0.2) and up (more than 1)
        // within 0.3 s.
        play.Do("button JumpLeft", "button JumpLeft", "wait 0.3");
        Assert.True(body.position.x < x - 0.2f && body.position.y > y + 1);
        play.Do("wait 2");

        float camX = Camera.main.transform.position.x;
        // A touch held at the right of the screen fires; after 0.55 s a bullet is active and 5 or
        // 6 of the 20 rounds are spent, leaving 14 or 15.
        play.Do("touch 1200 576", "wait 0.55");
        Assert.Contains(Host.Objects(), o => o.activeInHierarchy && o.GetComponent<scrpit_viendan>() != null);
        Assert.InRange(int.Parse(Play.Text("Txt_SlDan")), 14, 15);
        // Two more seconds of holding empty the magazine to 0 and bring up the reload marker
        // ObjTimeShot.
        play.Do("wait 2");
        Assert.Equal("0", Play.Text("Txt_SlDan"));
        Assert.True(Play.Shown("ObjTimeShot"));
        // After release, 2.1 s is enough to refill to 20 and hide the marker; the camera must also
        // have moved during the whole sequence.
        play.Do("untouch", "wait 2.1");
        Assert.Equal("20", Play.Text("Txt_SlDan"));
        Assert.False(Play.Shown("ObjTimeShot"));
        Assert.NotEqual(camX, Camera.main.transform.position.x);

        // the gun turns toward the finger, and firing again after a stop plays the shot again
        var control = StickmanControl.instance;
        // A low touch sets a first gun angle to compare against once the touch moves high.
        play.Do("touch 1200 100", "wait 0.1");
        float low = control.GunObj.rotation.eulerAngles.z;
        play.Do("axis axis1 0", "wait 0.1", "touch 1200 650");
        // One host frame after the new touch is enough for the shot animation to restart on track
        // 0.
        Host.Frame();
        Assert.Equal("attack_start1", control.anim_char.state.GetCurrent(0).AnimationName);
        Assert.NotEqual(low, control.GunObj.rotation.eulerAngles.z, 0);
        play.Do("untouch", "wait 0.1");

        // high up near the left end the camera stops half a screen from the level's edge
        var cam = Camera.main.transform;
        // Fifty frames at (2, 6) let the camera settle before the player walks left 0.04 per frame
        // down to x = 2 - 299 × 0.04 = -9.96.
        for (int i = 0; i < 50; i++) { Play.Player.transform.position = new Vector3(2, 6); Host.Frame(); }
        for (int i = 0; i < 300; i++) { Play.Player.transform.position = new Vector3(2 - i * 0.04f, 6); Host.Frame(); }
        // The camera must stay at least half its width inside -11.3, with 0.01 of slack.
        Assert.True(cam.position.x >= -11.3f + cam.GetComponent<follow_Camera>().cameraHalfWidth - 0.01f);
    }

    /// <summary>
    /// Each case names the gun, the component its shots carry, and the ammo expected after half a
    /// second of fire, give or take one.
    /// </summary>
    [Theory]
    [InlineData(3, typeof(scrpit_danFire), 21)]
    [InlineData(4, typeof(scrpit_viendan), 20)]
    public void EachGunFiresItsWay(int gun, System.Type shot, int ammoAfterHalfASecond)
    {
        using var play = Match("key B", "key B", "call ClickControl.clickGun " + gun);
        play.Do("wait 2.5", "touch 1200 576", "wait 0.5");
        // IsInstanceOfType also accepts shots whose component derives from the expected type.
        Assert.Contains(Host.Objects(), o => o.activeInHierarchy && Host.Components(o).Any(shot.IsInstanceOfType));
        Assert.InRange(int.Parse(Play.Text("Txt_SlDan")), ammoAfterHalfASecond - 1, ammoAfterHalfASecond + 1);
    }

    [Fact]
    public void LaserBurnsWhileAimedAndSpendsAShotASecond()
    {
        // Gun 1 with control mode 1, where the player moves on Horizontal and aims on Horizontal2
        // and Vertical2.
        using var play = Match("key B", "key B", "call ClickControl.clickGun 1", "call scrpit_setting.clickcontrollJoy 1");
        float x = Play.Player.transform.position.x;
        // Half a second of Horizontal -1 must move the player more than 2 units left.
        play.Do("wait 2.5", "axis Horizontal -1", "wait 0.5", "axis Horizontal 0");
        Assert.True(Play.Player.transform.position.x < x - 2);
        play.Do("axis Horizontal2 1", "axis Vertical2 0.2", "wait 0.5");
        // While aimed, the beam object is shown and the count drops from 21 to 20 over the next
        // second.
        Assert.True(Play.Shown("hethongvukhi4"));
        Assert.Equal("21", Play.Text("Txt_SlDan"));
        play.Do("wait 1");
        Assert.Equal("20", Play.Text("Txt_SlDan"));
        // aimed level the beam burns on; it stops once both aim axes are let go
        play.Do("axis Vertical2 0", "wait 0.1");
        Assert.True(Play.Shown("hethongvukhi4"));
        play.Do("axis Horizontal2 0", "wait 0.1");
        Assert.False(Play.Shown("hethongvukhi4"));
        // aimed by touch it burns while the finger is down
        play.Do("call StickmanControl.showJoy 0", "touch 1200 576", "wait 0.1");
        Assert.True(Play.Shown("hethongvukhi4"));
        play.Do("untouch", "wait 0.1");
        Assert.False(Play.Shown("hethongvukhi4"));
    }

    [Fact]
    public void EnemiesSpawnInWavesChaseAndHitThePlayerWhoRegenerates()
    {
        using var play = Match();
        // Nothing has spawned 2.4 s into the match, and by 5.4 s the first wave is out, no larger
        // than the table's first count.
        play.Do("wait 2.4");
        Assert.Empty(Play.Enemies());
        play.Do("wait 3");
        Assert.NotEmpty(Play.Enemies());
        var game = Controll_game.instance;
        Assert.True(Play.Enemies().Count <= game.slwaveJson[0]);
        var first = Play.Enemies()[0];
        // The first enemy's horizontal gap to the player is recorded so the chase can be checked
        // once it has landed.
        float gap = Mathf.Abs(first.transform.position.x - Play.Player.transform.position.x);
        play.Do("wait 2");
        // Waits up to 2 s more for the enemy to be on the ground.
        for (int i = 0; i < 20 && !first.GetComponent<MoveAI>().onGround; i++) play.Do("wait 0.1");
        Assert.True(first.GetComponent<MoveAI>().onGround);
        Assert.True(Mathf.Abs(first.transform.position.x - Play.Player.transform.position.x) < gap);
        // Waits up to 20 s for the enemies to bring the player below 100 HP.
        for (int i = 0; i < 20 && StickmanControl.HP >= 100; i++) play.Do("wait 1");
        float hp = StickmanControl.HP;
        Assert.True(hp < 100);
        // The HP label shows the truncated value, so 87.6 HP reads "87".
        Assert.Equal(((int)hp).ToString(), Play.Text("Txt_HP"));
        // Killing every enemy lets the next two seconds show regeneration: HP rises by 2, capped
        // at 100, compared after rounding to whole numbers.
        foreach (var e in Play.Enemies()) e.GetHitAI(10000);
        play.Do("wait 2");
        Assert.Equal(System.Math.Min(100, hp + 2), StickmanControl.HP, 0);
        // No more than 10 enemies may be online at once.
        Assert.True(Controll_map.instance.SL_EnemyOnline <= 10);
    }

    /// <summary>The jump of an enemy or bot standing at feet under two ledges, `above` over its feet and 1.3 to each side.</summary>
    static Vector2 LedgeJump(Component walker, Transform target, Vector3 feet, float above, bool round)
    {
        // Two ledges go 1.3 to the left and right of the feet; they are destroyed before returning
        // so later calls start clear.
        var ledges = new List<GameObject>();
        foreach (float side in new[] { -1.3f, 1.3f })
        {
            var ledge = new GameObject("ledge") { layer = 9 };
            ledge.transform.position = feet + new Vector3(side, above);
            // A radius 0.5 circle and a default 1 × 1 box centred at the same point share the same
            // top, above + 0.5 over the feet.
            if (round) ledge.AddComponent<CircleCollider2D>().radius = 0.5f;
            else ledge.AddComponent<BoxCollider2D>();
            ledges.Add(ledge);
        }
        // Zeroing the velocity makes the value read after one frame purely the jump the AI chose
        // there.
        walker.transform.position = feet;
        var body = walker.GetComponent<Rigidbody2D>();
        body.velocity = Vector2.zero;
        // The target sits 6 left and 7 up, so the walker wants to climb; only the size of the
        // horizontal speed is returned.
        target.position = feet + new Vector3(-6, 7);
        Host.Frame();
        Vector2 v = body.velocity;
        foreach (var ledge in ledges) Object.Destroy(ledge);
        // Object.Destroy takes effect at the end of a frame, so one more frame clears the ledges
        // before the next measurement.
        Host.Frame();
        return new Vector2(Mathf.Abs(v.x), v.y);
    }

    [Fact]
    public void EnemiesAndBotsJumpUnderALedgeByItsTopWhereverTheyStand()
    {
        using var play = new Play();
        // Two seconds in the home scene let the bots become active before one is picked.
        play.Do("wait 2");
        // a round ledge and a square one with the same top give the same jump; a ledge over the
        // height probe gives the same jump on the ground and on the platform
        var bot = controllHomeAI.instance.AIobj.First(b => b.activeSelf).GetComponent<MoveAIHome>();
        // Round and square ledges with the same top must give equal jumps, and a ledge 3.3 up must
        // give the same jump on the ground at y 0 and on the platform at 3.25.
        Assert.Equal(LedgeJump(bot, bot.target, new Vector3(-20, 0), 3, false), LedgeJump(bot, bot.target, new Vector3(-17, 0), 3, true));
        Assert.Equal(LedgeJump(bot, bot.target, new Vector3(-14, 0), 3.3f, false), LedgeJump(bot, bot.target, new Vector3(-8, 3.25f), 3.3f, false));

        play.Do("call ClickControl.ClickHome 2", "wait 1");
        var enemy = MatchMoreTests.AnEnemy(play).GetComponent<MoveAI>();
        var player = Play.Player.transform;
        // The same two checks for a match enemy standing at y 2 and on the platform at 5.25.
        Assert.Equal(LedgeJump(enemy, player, new Vector3(-9, 2), 3, false), LedgeJump(enemy, player, new Vector3(-5, 2), 3, true));
        Assert.Equal(LedgeJump(enemy, player, new Vector3(-1, 2), 3.3f, false), LedgeJump(enemy, player, new Vector3(4, 5.25f), 3.3f, false));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ABulletKillDropsACoinAndGivesScoreAndExperience()
    {
        using var play = Match();
        // Zeroing the saved experience makes any gain from the kill visible.
        PlayerPrefs.SetInt("expsave", 0);
        play.Do("wait 3");
        var enemy = Play.Enemies().FirstOrDefault();
        // Waits up to 10 s more for the first enemy.
        for (int i = 0; i < 20 && enemy == null; i++) { play.Do("wait 0.5"); enemy = Play.Enemies().FirstOrDefault(); }
        Vector3 p = Play.Player.transform.position;
        // The enemy is placed 3 units left so a touch at the screen's left edge fires into it.
        enemy.transform.position = p + new Vector3(-3, 0);
        float hp = enemy.HP;
        play.Do("touch 0 576", "wait 0.3");
        Assert.True(enemy.HP < hp);
        // Each hit shows a floating "-10" text.
        Assert.Contains(Host.Objects(), o => o.activeInHierarchy && o.GetComponent<TextMesh>() != null && o.GetComponent<TextMesh>().text == "-10");
        // Keeps firing up to 2 s more until the enemy dies.
        for (int i = 0; i < 10 && enemy.HP > 0; i++) play.Do("wait 0.2");
        play.Do("untouch", "wait 1");
        Assert.Equal("1", Play.Text("Txt_Score"));
        Assert.True(PlayerPrefs.GetInt("expsave") > 0);
        var coin = Host.Objects().First(o => o.activeInHierarchy && o.GetComponent<Scrpit_Text>() != null);
        int amount = int.Parse(coin.GetComponent<TextMesh>().text);
        // A kill at the start of the game drops a coin of 2 to 7.
        Assert.InRange(amount, 2, 7);

        // the player walks into the coin, which flies to the counter
        play.Do(coin.transform.position.x > Play.Player.transform.position.x ? "axis axis1 1" : "axis axis1 -1");
        for (int i = 0; i < 40 && Scrpit_Coin.instance.coin == 0; i++) play.Do("wait 0.1");
        play.Do("axis axis1 0");
        Assert.Equal(amount, Scrpit_Coin.instance.coin);
        Assert.Equal(amount, PlayerPrefs.GetInt("CoinGame"));
    }

    [Fact]
    public void LevelUpCarriesTheRestOver()
    {
        using var play = new Play();
        PlayerPrefs.SetInt("LV", 1);
        // With 115 saved, 20 more points make 135; reaching level 2 with 15 left means 120 was
        // spent on the level.
        PlayerPrefs.SetInt("expsave", 115);
        // The 4 s wait covers the fade into the match before points are added.
        play.Do("wait 0.1", "call ClickControl.ClickHome 2", "wait 4");
        Controll_game.instance.ScoreIngame(20);
        Assert.Equal(2, PlayerPrefs.GetInt("LV"));
        Assert.Equal(15, PlayerPrefs.GetInt("expsave"));
        Assert.Equal("2", Play.Text("Txt_LV"));
    }

    [Fact]
    public void ClearingTheMapSavesTheNextRowAndOpensTheWinPanel()
    {
        using var play = Match();
        play.Do("wait 3");
        var game = Controll_game.instance;
        int waves = game.slwaveJson.Count;
        // Up to 400 half-second rounds, killing every enemy and refilling HP so the player
        // survives until the win panel opens.
        for (int i = 0; i < 400 && !Play.Shown("objWIn0"); i++)
        {
            foreach (var e in Play.Enemies()) e.GetHitAI(10000);
            StickmanControl.HP = 100;
            play.Do("wait 0.5");
        }
        // The wave counter reaches the table's wave count and the next row, 1, is saved as
        // WaveMap.
        Assert.Equal(waves, game.intWave);
        Assert.Equal(1, PlayerPrefs.GetInt("WaveMap"));
        Assert.True(Play.Shown("objWIn0") && Play.Shown("objWIn4"));
        // The best score equals every enemy in the table killed once, at one point each.
        Assert.Equal(game.slwaveJson.Sum(), PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("1", Play.Text("objWIn2"));
        // Winning prints an interstitial request.
        Assert.Contains("interstitial", play.Output());
    }

    [Fact]
    public void EnemyHealthGrowsWithSavedProgressAndWave()
    {
        using var play = new Play();
        play.Do("wait 0.1");
        // Saved progress 2 adds 40 to the base health of 30 (idAI 0) or 45 (idAI 1).
        LoadingScene.instance.intWave = 2;
        PlayerPrefs.SetInt("WaveMap", 2);
        play.Do("call ClickControl.ClickHome 2", "wait 4.5");
        for (int i = 0; i < 20 && Play.Enemies().Count == 0; i++) play.Do("wait 0.5");
        var enemy = Play.Enemies()[0];
        float baseHp = enemy.GetComponent<MoveAI>().idAI == 0 ? 30 : 45;
        Assert.Equal(baseHp + 40, enemy.HP, 2);
        // resetEnemy recomputes health for wave 3, scaling by 1.21: 70 becomes 84.7 and 85 becomes
        // 102.85.
        Controll_game.instance.intWave = 3;
        enemy.resetEnemy();
        Assert.Equal((baseHp + 40) * 1.21f, enemy.HP, 2);
    }

    [Fact]
    public void CoinsDroppedFollowTheTierOfMapsCleared()
    {
        using var play = new Play();
        play.Do("wait 0.1");
        // Progress 45 falls in the coin tier checked below.
        LoadingScene.instance.intWave = 45;
        play.Do("call ClickControl.ClickHome 2", "wait 4.5");
        for (int i = 0; i < 20 && Play.Enemies().Count == 0; i++) play.Do("wait 0.5");
        var enemy = Play.Enemies()[0];
        bool strong = enemy.GetComponent<MoveAI>().idAI == 1;
        // A single 10000 hit kills the enemy, so the first active coin text is its drop.
        enemy.GetHitAI(10000);
        var coin = Host.Objects().First(o => o.activeInHierarchy && o.GetComponent<Scrpit_Text>() != null);
        // tier 2 (40 to 59 maps): 10 to 12, or 12 to 15 for the stronger enemy
        Assert.InRange(int.Parse(coin.GetComponent<TextMesh>().text), strong ? 12 : 10, strong ? 15 : 12);
    }
}
