// The host's part: the build list, the two scenes built from code and the assets (prefabs, levels),
// wired as the scripts read them. Art is blank placeholder objects named after the field holding them.
using System;
using System.Collections;
using System.Collections.Generic;
using LormeTix.Bridge;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene((int)SceneName.main_Home, "home", BuildHome);
        Host.RegisterScene((int)SceneName.main, "main", BuildMain);
        for (int i = 1; i <= 60; i++)
        {
            int n = i;
            Host.RegisterResource("Level/Level" + n, () => Level(n));
        }
    }

    // ---------------------------------------------------------------- persistent objects
    static void Persistent()
    {
        Obj("LoadingScene").AddComponent<LoadingScene>();
        Obj("BridgeController").AddComponent<BridgeController>();
        var soundObj = Obj("controll_sound");
        var sound = soundObj.AddComponent<controll_sound>();
        sound.musicSource = Obj("musicSource", soundObj.transform).AddComponent<AudioSource>();
        sound.effectSourse = Obj("effectSourse", soundObj.transform).AddComponent<AudioSource>();
        sound.Sunglaze = Obj("Sunglaze", soundObj.transform).AddComponent<AudioSource>();
        sound.Itemlaze = Obj("Itemlaze", soundObj.transform).AddComponent<AudioSource>();
        sound.musicClips = new[] { new AudioClip { name = "music0" }, new AudioClip { name = "music1" }, new AudioClip { name = "laser_loop" } };
        Set(sound, "img_On", Sprite("img_On"));
        Set(sound, "img_Off", Sprite("img_Off"));
        // one entry per EffectName member, in its order
        Type entryType = typeof(controll_sound).Assembly.GetType("SoundEffectValue");
        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(entryType));
        foreach (EffectName e in Enum.GetValues(typeof(EffectName)))
        {
            object entry = Activator.CreateInstance(entryType);
            Set(entry, "effectName", e);
            Set(entry, "lstClip", new[] { new AudioClip { name = e.ToString() } });
            list.Add(entry);
        }
        Set(sound, "lstSound", list);
    }

    static Camera MainCamera()
    {
        var go = Obj("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        return go.AddComponent<Camera>();
    }

    // ---------------------------------------------------------------- home
    static void BuildHome()
    {
        Persistent();
        MainCamera();
        Obj("PoolsControll").AddComponent<PoolsControll>().poolPrefs = new GameObject[0];
        var canvas = Obj("Canvas").transform;
        Img("fadeImage", canvas).color = new Color(0, 0, 0, 0);
        Txt("thisText", canvas).gameObject.AddComponent<Scrpit_Coin>();
        var click = Obj("ClickControl").AddComponent<ClickControl>();

        // shop screen, before loading_shop which reads it in Awake
        var shop = Obj("shop", canvas).transform;
        var up = Obj("controllUpdate").AddComponent<controllUpdate>();
        up.ButtUpchar = Img("ButtUpchar", shop).gameObject;
        up.ButtUpGun = Img("ButtUpGun", shop).gameObject;
        up.imgUpdateColor = Sprites("imgUpdateColor", 5);
        up.txt_HP = Txt("txt_HP", shop);
        up.txt_MP = Txt("txt_MP", shop);
        up.txt_nameone = Txt("txt_nameone", shop);
        up.txt_name = Txts("txt_name", 6, shop, i => "CHAR " + (i + 1));
        up.txtUpdate = Txt("txtUpdate", shop);
        up.CoinHPUpChar = Txt("CoinHPUpChar", shop);
        up.blackClick = Objs("blackClick", 6, shop, false);
        up.txt_Buy = Txts("txt_Buy", 6, shop, i => "BUY");
        up.charPreview = Obj("charPreview", shop).AddComponent<Animator>();
        up.txtUpdateGun = Txt("txtUpdateGun", shop);
        up.CoinUpGun = Txt("CoinUpGun", shop);
        up.blackClickGun = Objs("blackClickGun", 13, shop, false);
        up.objled = Objs("objled", 13, shop);
        foreach (var led in up.objled) led.AddComponent<Animator>();
        up.txt_dame = Txt("txt_dame", shop);
        up.txt_sldan = Txt("txt_sldan", shop);
        up.txt_Gunone = Txt("txt_Gunone", shop);
        up.txt_nameGun = Txts("txt_nameGun", 13, shop, i => "GUN " + (i + 1));
        up.txt_BuyGun = Txts("txt_BuyGun", 13, shop, i => "BUY");
        var dailyCoin = Panel("DailyCoin0", canvas);
        up.DailyCoin = new[] { dailyCoin, Txt("DailyCoin1", dailyCoin.transform).gameObject };
        up.ObjCoinGift = Panel("ObjCoinGift", canvas);
        up.TxtCoinGift = Txt("TxtCoinGift", up.ObjCoinGift.transform);
        up.coinShop = Panel("coinShop", canvas);

        Catalog();
        var shopLoader = Obj("loading_shop").AddComponent<loading_shop>();
        var skeleGun = Obj("SkeleGun", shop);
        skeleGun.AddComponent<Animator>();
        shopLoader.SkeleGun = skeleGun.AddComponent<SkeletonAnimationControllerTab>();

        // home screen and daily reward
        var home = Obj("Controll_Home").AddComponent<Controll_Home>();
        home.OBJ_Daily = Panel("OBJ_Daily", canvas);
        var daily = home.OBJ_Daily.transform;
        home.obj_nenden = Objs("obj_nenden", 7, daily);
        home.CLick_taiNguyen = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            int day = i;
            home.CLick_taiNguyen[i] = Btn("CLick_taiNguyen" + i, daily, () => click.Daily(day), false).gameObject;
        }
        home.sprite_dailyAll = Btn("sprite_dailyAll", daily).gameObject;
        home.sprite_daily = Objs("sprite_daily", 7, daily, false);
        home.dayOBJ = Panels("dayOBJ", 7, daily);
        home.clickSoundMusic = new[] { Img("clickSound", canvas).gameObject, Img("clickMusic", canvas).gameObject };
        home.UINGU = new TweenScale[3];
        for (int i = 0; i < 3; i++) home.UINGU[i] = Tween<TweenScale>("UINGU" + i, canvas, Vector3.zero, Vector3.one);
        home.txtx = new Scrpit_hieuung[0];
        home.UIAnim = Objs("UIAnim", 8, canvas);
        for (int i = 0; i < 8; i++)
        {
            var anim = home.UIAnim[i].AddComponent<UIAnimation>();
            anim.type = i % 2 == 0 ? UIAnim.scale : UIAnim.rotate;
            anim.isLoop = true;
            anim.enabled = false;
        }
        home.dailockOBJ = Panel("dailockOBJ", canvas);
        home.imgBG = Panels("imgBG", 4, canvas);

        // gift countdown
        var gift = Obj("Scrpit_nhanqua").AddComponent<Scrpit_nhanqua>();
        gift.buttClick = Btn("buttClick", canvas, () => Scrpit_nhanqua.instance.ClickNhanqua());
        gift.txtNhanqua = Txt("txtNhanqua", canvas);
        Set(gift, "SpineChar", Obj("giftSpine", canvas).AddComponent<SkeletonGraphic>());

        // settings
        var setting = Obj("scrpit_setting").AddComponent<scrpit_setting>();
        setting.txtcontrolJoy = Txt("txtcontrolJoy", canvas);
        setting.txtcontrolLang = Txt("txtcontrolLang", canvas);

        // bots and the character of the preview level
        var ai = Obj("controllHomeAI").AddComponent<controllHomeAI>();
        ai.charPlay = Obj("charPlay", null, -10, 0);
        ai.AIobj = new GameObject[5];
        for (int i = 0; i < 5; i++) ai.AIobj[i] = HomeBot(i, ai.charPlay.transform);

        var bg = Obj("BackgroundMainControll").AddComponent<BackgroundMainControll>();
        Set(bg, "listColor", new[] { Color.black, new Color(0.2f, 0.3f, 0.5f), new Color(0.3f, 0.5f, 0.3f), new Color(0.5f, 0.3f, 0.2f), new Color(0.4f, 0.2f, 0.5f), Color.white });
        Set(bg, "ObjColor", Img("ObjColor", canvas));
    }

    /// <summary>The shop catalogs on "infor": 13 guns (12 the VIP gun), 6 characters (5 the VIP one).</summary>
    static void Catalog()
    {
        var infor = Obj("infor");
        var guns = infor.AddComponent<saveBuy>();
        for (int i = 0; i < 13; i++)
            guns.list_info.Add(new save_inforVK
            {
                id_VKShop = i, coinBuy = i == 12 ? 9999 : 500 * i, BuyVK = i == 0, SelectVK = i == 0, coinUpdate = 100 + 50 * i,
                dame = 10 + 2 * i, sldan = 20 + i, dameUp = 2, sldanUp = 1.5f,
            });
        var chars = infor.AddComponent<saveBuyChar>();
        for (int i = 0; i < 6; i++)
            chars.list_info.Add(new save_inforChar
            {
                id_CharShop = i, coinCharBuy = i == 5 ? 9999 : 1000 * i, BuyChar = i == 0, SelectChar = i == 0, coinUpdateChar = 200 + 100 * i,
                Hp = 100 + 20 * i, Mp = 50 + 10 * i, HPup = 10, MPup = 2.5f,
            });
    }

    static GameObject HomeBot(int i, Transform target)
    {
        var bot = Obj("AIobj" + i, null, 0, 0, false);
        bot.layer = LayerEnemy;
        Body(bot);
        Box(bot, 0.8f, 2, 0, 1);
        var move = bot.AddComponent<MoveAIHome>();
        move.target = target;
        move.speedx = 2;
        move.ground = 1 << LayerGround;
        move.boder = 1 << LayerBorder;
        move.idAI = i % 2;
        move.effectRunjump = new[] { Prefabs.HitEffect, Prefabs.Dust, Prefabs.Dust };
        Set(move, "circleHead", Circle(Obj("head", bot.transform, 0, 2), 0.3f, true));
        Set(move, "SpineChar", Skeleton(bot.transform, Prefabs.EnemySkeleton, 1));
        return bot;
    }

    static SkeletonAnimationController Skeleton(Transform parent, SkeletonData data, int idAnim)
    {
        var go = Obj("Spine", parent);
        var anim = go.AddComponent<SkeletonAnimation>();
        anim.skeletonData = data;
        var ctrl = go.AddComponent<SkeletonAnimationController>();
        ctrl.animPlayer = anim;
        ctrl.idAnim = idAnim;
        return ctrl;
    }

    // ---------------------------------------------------------------- main
    static void BuildMain()
    {
        var cam = MainCamera();
        var canvas = Obj("Canvas").transform;
        Img("fadeImage", canvas).color = new Color(0, 0, 0, 0);
        Obj("Loading").AddComponent<Loading>();
        Obj("PoolsControll").AddComponent<PoolsControll>().poolPrefs = new GameObject[0];
        Txt("thisText", canvas).gameObject.AddComponent<Scrpit_Coin>();
        Obj("ClickControl").AddComponent<ClickControl>();
        var setting = Obj("scrpit_setting").AddComponent<scrpit_setting>();
        setting.txtcontrolJoy = Txt("txtcontrolJoy", canvas);
        setting.txtcontrolLang = Txt("txtcontrolLang", canvas);
        Obj("TouchDetect").AddComponent<TouchDetect>().outLayer = 0;

        var player = Player(canvas);
        cam.gameObject.AddComponent<CameraShake>();
        var follow = cam.gameObject.AddComponent<follow_Camera>();
        follow.target = player.transform;
        follow.diemlz = new[] { Obj("diemlz0"), Obj("diemlz1") };

        var game = Obj("Controll_game").AddComponent<Controll_game>();
        game.charPlay = player;
        foreach (var f in new[] { "Txt_mana", "Txt_manaAll", "Txt_HPOld", "Txt_Score", "Txt_wave", "Txt_HPSetting", "Txt_MPSetting", "Txt_LV" })
            Set(game, f, Txt(f, canvas));
        game.Txt_HP = Txt("Txt_HP", canvas);
        Set(game, "img_wave", Img("img_wave", canvas));
        Set(game, "img_HP", Img("img_HP", canvas));
        Set(game, "img_lv", Img("img_lv", canvas));
        game.imageMana = Img("imageMana", canvas);
        game.objBattu = Panel("objBattu", player.transform);
        game.buttonxx = new GameObject[3];
        game.buttonAlpha = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            game.buttonxx[i] = Btn("buttonxx" + i, canvas).gameObject;
            game.buttonAlpha[i] = Img("buttonAlpha" + i, game.buttonxx[i].transform, false);
        }
        game.pkPlay = new[] { Turret(), Prefabs.Bomb };
        game.notificationWave = Panel("notificationWave", canvas);
        Set(game, "txt_notification", Txt("txt_notification", game.notificationWave.transform));
        Set(game, "txt_notificationAll", Txt("txt_notificationAll", game.notificationWave.transform));
        Set(game, "tranfWave", new[] {
            Tween<TweenPosition>("tranfWave0", game.notificationWave.transform, new Vector3(-10, 0), Vector3.zero),
            Tween<TweenPosition>("tranfWave1", game.notificationWave.transform, new Vector3(10, 0), Vector3.zero) });
        game.Joyx = new GameObject[2];
        var sc = player.GetComponent<StickmanControl>();
        sc.Objjoystick = new GameObject[2];
        sc.ObjjoystickChide = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            game.Joyx[i] = Obj("Joyx" + i, canvas);
            sc.Objjoystick[i] = Obj("Objjoystick" + i, game.Joyx[i].transform);
            sc.ObjjoystickChide[i] = Obj("ObjjoystickChide" + i, sc.Objjoystick[i].transform);
        }
        Set(game, "settingx", setting);
        game.ObjMap = new GameObject[0];
        game.clickSoundMusic = new[] { Img("clickSound", canvas).gameObject, Img("clickMusic", canvas).gameObject };
        var skeleGun = Obj("SkeleGun", canvas);
        skeleGun.AddComponent<Animator>();
        game.SkeleGun = skeleGun.AddComponent<SkeletonAnimationControllerTab>();
        game.textDame = Prefabs.DamageText;
        game.bgObj = Panels("bgObj", 4, canvas);
        Set(game, "Prefabcoin", Prefabs.Coin);
        var posCoin = Obj("positionCoin", cam.transform, -7, 4);
        posCoin.transform.localPosition = new Vector3(-7, 4, 10);
        posCoin.tag = "box_posiCoin";
        Box(posCoin, 1, 1, 0, 0, true);
        game.positionCoin = posCoin.transform;
        game.timerunend = Panel("timerunend", canvas);
        var win = Panel("objWIn0", canvas);
        game.objWIn = new[] { win, Txt("objWIn1", win.transform).gameObject, Txt("objWIn2", win.transform).gameObject,
            Panel("objWIn3", win.transform), Panel("objWIn4", win.transform), Panel("objWIn5", win.transform), Panel("objWIn6", win.transform) };
        game.buttonBest = new TweenPosition[9];
        for (int i = 0; i < 9; i++) game.buttonBest[i] = Tween<TweenPosition>("buttonBest" + i, win.transform, new Vector3(0, -5), Vector3.zero);
        var close = Panel("objClose0", canvas);
        game.objClose = new[] { close, Txt("objClose1", close.transform).gameObject, Txt("objClose2", close.transform).gameObject };
        game.buttonClose = new TweenPosition[6];
        for (int i = 0; i < 6; i++) game.buttonClose[i] = Tween<TweenPosition>("buttonClose" + i, close.transform, new Vector3(0, -5), Vector3.zero);
        var countdown = Txt("timerunx", close.transform).gameObject.AddComponent<timerunx>();
        countdown.txt = countdown.GetComponent<Text>();
        countdown.xxx = 6;
        countdown.boolx = true;
        Set(game, "img_Vibon", Sprite("img_Vibon"));
        Set(game, "img_Viboff", Sprite("img_Viboff"));
        Set(game, "obj_Vib", Img("obj_Vib", canvas));

        var map = Obj("Controll_map").AddComponent<Controll_map>();
        map.OBJEnemy = new[] { Prefabs.Enemy(0), Prefabs.Enemy(1) };
        Set(map, "minTime", 0.5f);
        Set(map, "maxTime", 1.5f);

        var decor = Obj("Scrpit_bg").AddComponent<Scrpit_bg>();
        for (int i = 0; i < 3; i++) decor.listObj.Add(Obj("decor" + i, decor.transform));

        // the waypoint follower and its points
        var path = Obj("AIPath").AddComponent<AIPath>();
        foreach (var p in new[] { new Vector2(-6, 2), new Vector2(0, 2), new Vector2(4, 5.25f), new Vector2(8, 2), new Vector2(14, 2) })
            path.lstPoint.Add(Obj("point", path.transform, p.x, p.y));
        var follower = Obj("PathFollower", null, -8, 2).AddComponent<PathFollower>();
        follower.target = player.transform;
        follower.groundLayer = 1 << LayerGround;
    }

    static GameObject Player(Transform canvas)
    {
        var player = Obj("Control_play", null, 2, 3);
        player.tag = "Player";
        player.layer = LayerPlayer;
        var body = Body(player);
        body.mass = 2;
        Box(player, 0.8f, 2, 0, 1);
        var sc = player.AddComponent<StickmanControl>();
        sc.SpineChar = Skeleton(player.transform, Prefabs.PlayerSkeleton, 1);
        sc.anim_char = sc.SpineChar.animPlayer;
        sc.centerBody = Obj("centerBody", player.transform, 0, 1).transform;
        var gunObj = Obj("GunObj", player.transform, 1, 1);
        sc.GunObj = gunObj.transform;
        sc.grouGB = 1 << LayerGround;
        sc.effectRunjump = new[] { Prefabs.HitEffect, Prefabs.Dust, Prefabs.Dust };
        sc.isAnim = Obj("bgSoS", canvas).AddComponent<Animator>();
        var sos = sc.isAnim.gameObject.AddComponent<scrpitbgSos>();
        sos.stick = sc;
        sos.isAnim = sc.isAnim;
        var hp = Obj("HPparend", player.transform, 0, 2.5f);
        Set(sc, "HPparend", hp.transform);
        Set(sc, "ImgHP", Obj("ImgHP", hp.transform).transform);
        var reload = Obj("Thaydanparend", player.transform, 0, 3);
        Set(sc, "Thaydanparend", reload.transform);
        Set(sc, "ObjTimeShot", Obj("ObjTimeShot", reload.transform, 0, 0, false));
        Set(sc, "ObjTimeShotBlack", Obj("ObjTimeShotBlack", reload.transform, 0, 0, false));
        Set(sc, "ImgShot", Obj("ImgShot", reload.transform).transform);
        Set(sc, "Txt_SlDan", Txt("Txt_SlDan", canvas));
        Set(sc, "Txt_danall", Txt("Txt_danall", canvas));
        Set(sc, "Txt_danString", Txt("Txt_danString", canvas, "/"));
        Set(sc, "tringDan", Objs("tringDan", 2, canvas, false));

        // weapons: hethongvukhi[4] is the laser beam
        sc.hethongvukhi = Objs("hethongvukhi", 5, gunObj.transform, false);
        var beam = sc.hethongvukhi[4];
        Circle(beam, 3, true);
        beam.AddComponent<scrpit_danLZ>();
        var end = Obj("Endgun5", beam.transform, 3, 0);
        end.AddComponent<LineRenderer>();
        sc.Endgun5 = end.transform;
        sc.EndPowgun5 = Obj("EndPowgun5", end.transform).transform;
        var gun = gunObj.AddComponent<Scrpit_gun>();
        // shots fly from the body's centre through the muzzle, which the aim places around it
        gun.posStart = Obj("posStart", player.transform, 0, 1);
        gun.diemsinh_dan = Obj("diemsinh_dan", gunObj.transform);
        gun.posEnd = Obj("posEnd", gunObj.transform, 1, 0);
        gun.Prefabs_dan = new GameObject[13];
        for (int i = 0; i < 13; i++) gun.Prefabs_dan[i] = Prefabs.Bullet(i);
        gun.positionBullet = new Transform[0];
        gun.positionEnd = new GameObject[0];
        sc.Gun_online = gun;
        return player;
    }

    static GameObject Turret()
    {
        var turret = Obj("MachineGun", null, 0, 0, false);
        var gun = turret.AddComponent<Gun_lienthanh>();
        gun.layer_taget = 1 << LayerEnemy;
        var rot = Obj("ObjRotation", turret.transform, 0, 1);
        Set(gun, "ObjRotation", rot);
        Set(gun, "duoisung", Obj("duoisung", rot.transform));
        // the turret's art faces left: Gun_lienthanh mirrors it towards a target on the right
        Set(gun, "pointShot", Obj("pointShot", rot.transform, -1, 0));
        Set(gun, "effdaudan", Obj("effdaudan", rot.transform, -1, 0, false));
        Set(gun, "danPow1", Prefabs.TurretBullet);
        return turret;
    }

    // ---------------------------------------------------------------- level placeholder
    static GameObject Level(int n)
    {
        var level = Obj("Level" + n);
        var t = level.transform;
        Solid(Obj("ground", t, 12, -1), 52, 2, LayerGround);
        Solid(Obj("wallLeft", t, -12, 8), 1, 20, LayerBorder);
        Solid(Obj("wallRight", t, 36, 8), 1, 20, LayerBorder);
        Solid(Obj("platform", t, 4, 3), 4, 0.5f, LayerGround);
        Obj("spawnPoint0", t, -6, 1).AddComponent<SpawnPoint>();
        Obj("spawnPoint1", t, 20, 1).AddComponent<SpawnPoint>();
        Obj("characterPoint", t, 2, 0.1f).AddComponent<SpawnPoint>().checkchar = true;

        var crate = Obj("crate", t, 6, 0);
        crate.tag = "ThungGoHP";
        crate.layer = LayerGround;
        Body(crate);
        Box(crate, 1, 1, 0, 0.5f);
        crate.AddComponent<Scrpit_thunggoHp>().hpImg = Obj("hpImg", crate.transform, 0, 1.2f).transform;

        var tnt = Obj("TNT", t, 10, 0);
        tnt.tag = "box_TNT";
        tnt.layer = LayerGround;
        Box(tnt, 1, 1, 0, 0.5f);
        Obj("fire", tnt.transform, 0, 0, false);
        tnt.AddComponent<Scrpit_TNT>().explosion = Prefabs.Explosion;

        var spikes = Obj("spikes", t, 14, 0);
        Box(spikes, 2, 0.5f, 0, 0.25f, true);
        spikes.AddComponent<Scrpit_Rangcua>();

        var laser = Obj("laser", t, 18, 6).AddComponent<Script_gunlaze>();
        laser.id_laze = 1;
        laser.rotationMax = 30;
        laser.rotationMin = -30;
        laser.timeOn = 3;
        laser.timeDelay = 2;
        laser.introtaxx = 0.5f;
        laser.sos = Obj("sos", laser.transform, 0, 0, false);
        laser.lineLZ = Obj("lineLZ", laser.transform, 0, 0, false);
        Box(laser.lineLZ, 0.4f, 6, 0, -3, true);
        laser.lineLZ.AddComponent<Scrpit_Rangcua>().laze = true;

        var trap = Obj("trap", t, 24, 3).AddComponent<Scrpit_LeftRight>();
        trap.trapType = TrapType.moving;
        trap.speed = 2;
        var deadbox = Obj("deadbox", trap.transform);
        Box(deadbox, 1, 1, 0, 0, true);
        deadbox.AddComponent<Scrpit_Rangcua>();
        var moving = Obj("movingPos", trap.transform);
        Obj("pos0", moving.transform, -2, 0);
        Obj("pos1", moving.transform, 2, 0);

        var roll = Obj("rollingItem", t, 28, 0.5f);
        Body(roll);
        Box(roll, 0.9f, 0.9f);
        var item = roll.AddComponent<scrpit_ItemRotation>();
        item.dir = -1;
        item.Circle = Circle(roll, 0.5f, true);

        var anchor = Obj("chain", t, 30, 5);
        var link = Obj("link", anchor.transform, 0, -1);
        link.tag = "box_xichCung";
        Body(link);
        Circle(link, 0.3f, true);
        link.AddComponent<HingeJoint2D>();
        return level;
    }

    static void Solid(GameObject go, float w, float h, int layer)
    {
        go.tag = "box_bg";
        go.layer = layer;
        Box(go, w, h);
    }
}
