/*
 * Runs one play session. Awake spawns a random level prefab and its background, and Start restores
 * mana, level and wave data from PlayerPrefs and static fields and wires three power-up buttons.
 * Each kill goes through ScoreIngame, which updates score, experience and the per-wave kill count
 * and calls showWaveMap to announce the next wave; outWave, endgameok and Closegame lead to the
 * win or close panels. Mana refills slowly through a self-restarting coroutine, nvall spends it on
 * one of seven power-ups, and Update counts each active power-up's timer down and drives its
 * overlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Controll_game : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other scripts reach the running session.
    /// </summary>
    public static Controll_game instance;
    public static bool check_stop;

    public GameObject charPlay;

    [Header("-----infor UI-----")]
    [SerializeField] Text Txt_mana, Txt_manaAll, Txt_HPOld, Txt_Score, Txt_wave, Txt_HPSetting, Txt_MPSetting;
    [SerializeField] public Text Txt_HP;
    [Header("Mana")]
    public static float manaAll;
    /// <summary>
    /// Maximum mana for the chosen character, recomputed in Start; every mana fill ratio divides by
    /// it.
    /// </summary>
    float manaallOld;
    [SerializeField] Image img_wave, img_HP;
    public Image imageMana;
    [Header("sung lien thanh")]
    public bool checkTimeMachineGun;
    [Header("boom")]
    public bool checktimeBoom;
    [Header("bat tu")]
    public bool undying;
    [Header("x2 dame")]
    public bool x2Dame;
    [Header("sung laze")]
    public bool checkTimeGunLaze;
    [Header("x2 $ ")]
    public bool x2Coin;
    [Header("Dong ho ngung dong")]
    public bool pauseTime;

    /// <summary>
    /// Stays true only for the 3 s shield visual run by enlibebattu, while undying lasts the full
    /// timer.
    /// </summary>
    public bool boolundying;
    public GameObject objBattu;


    /// <summary>
    /// Indexed by the power-up number 0 to 6 passed to nvall: mana cost here, active seconds below.
    /// For example, with 20 mana, power-up 6 can be bought once and leaves 0.
    /// </summary>
    float[] employMana = { 15, 12, 15, 15, 12, 10, 20 };
    float[] timerunPK = { 20, 10, 15, 15, 15, 10, 15 };

    public GameObject[] buttonxx, pkPlay;
    public Image[] buttonAlpha;
    /// <summary>
    /// Maps a button position to a power-up number. Start wires the three entries starting at
    /// IDNVplay * 3, so with IDNVplay 0 the buttons give power-ups 0, 1 and 2.
    /// </summary>
    int[] nv1 = { 0, 1, 2, 4, 3, 6, 2, 4, 5 };

    int IDNVplay;
    /// <summary>
    /// Which buttonAlpha overlay each power-up's countdown drives in Update; Start sets them per
    /// IDNVplay, and unset ones stay 0.
    /// </summary>
    int a0, a1, a2, a3, a4, a5, a6;

    /// <summary>
    /// Enemies left on the map and the starting total, both set in loadWaves; their ratio fills
    /// img_wave.
    /// </summary>
    float SLenemy;
    float slenemyOld;

    Scrpit_Coin controlCoin;

    [Header("---notificationWave---")]
    public GameObject notificationWave;
    /// <summary>
    /// 1-based number of the wave on show. showWaveMap raises it, and ScoreIngame uses intWave - 1
    /// as the list index.
    /// </summary>
    public int intWave;
    [SerializeField] Text txt_notification, txt_notificationAll;
    [SerializeField] TweenPosition[] tranfWave;
    /// <summary>
    /// Enemy count per wave with empty waves removed, filled by loadWaves.
    /// </summary>
    public List<int> slwaveJson = new List<int>();
    /// <summary>
    /// Per-wave kill counters, indexed by intWave - 1. There are seven slots because loadWaves asks
    /// for at most seven waves.
    /// </summary>
    List<int> slwaveJsonOld = new List<int> { 0, 0, 0, 0, 0, 0, 0 };

    int slwave0 = 0, slwave1 = 0, slwave2 = 0, slwaveOuld0 = 0, slwaveOuld1 = 0, slwaveOuld2 = 0;

    [Header("---LV---")]
    [SerializeField] Text Txt_LV;
    /// <summary>
    /// Current experience and the experience needed for the next level.
    /// </summary>
    int explv, expUplv;
    int intLV = 0;

    [SerializeField] Image img_lv;


    [Header("---Joy---")]
    public GameObject[] Joyx;
    [SerializeField] scrpit_setting settingx;


    public GameObject[] ObjMap, clickSoundMusic;
    public SkeletonAnimationControllerTab SkeleGun;

    /// <summary>
    /// Static flags read by the next Start; either one forces a mana refill.
    /// </summary>
    public static bool savewin, saveclose;

    public GameObject textDame;

    public int rd;
    public GameObject[] bgObj;
    public Transform positionChar;

    /// <summary>
    /// Remaining seconds for each power-up, reset to its timerunPK entry whenever it runs out.
    /// </summary>
    float timeMachineGun, timeBoom, timeBattu, timex2Dame, timeAddGunLaze, timex2coin, timex2stopEnemy;
    GameObject MachineGun;

    private void Awake() {
        instance = this;
        InstantiateMap();
    }

    /// <summary>
    /// Loads Resources Level/Level{rd} and turns on one background: 1-21 uses bgObj[0], 22-41
    /// bgObj[1], 42-52 bgObj[2] and 53-60 bgObj[3]. For example, rd 45 shows bgObj[2]; outside
    /// these ranges none is activated.
    /// </summary>
    void InstantiateMap() {
        rd = LoadingScene.instance.rdALl;
        GameObject callEnemy = (GameObject)Instantiate(Resources.Load("Level/Level" + rd), transform.position, transform.rotation);
        callEnemy.transform.position = new Vector2(0, 2);
        if (rd <= 21) {
            bgObj[0].SetActive(true);
        }
        else if (rd > 21 && rd <= 41) {
            bgObj[1].SetActive(true);
        }
        else if (rd > 41 && rd <= 52) {
            bgObj[2].SetActive(true);
        }
        else if (rd > 52 && rd <= 60) {
            bgObj[3].SetActive(true);
        }
    }

    void Start() {
        settingx.loadingSetting();
        // posi and showJoy run on short delays, so the character is moved and the HP bar filled
        // just after Start rather than inside it.
        Invoke("posi", 0.01f);
        Invoke("showJoy", .03f);
        IDNVplay = 0;
        for (int i = IDNVplay * 3; i < IDNVplay * 3 + 3; i++) {
            // Copied per iteration so each lambda keeps its own index; capturing i directly would
            // make every button pass nv1[3] once the loop ends.
            int u = i;
            buttonxx[i % 3].GetComponent<Button>().onClick.AddListener(() => nvall(nv1[u]));
        }
        if (IDNVplay == 0) {
            a0 = 0;
            a1 = 1;
            a2 = 2;
        }
        else if (IDNVplay == 1) {
            a4 = 0;
            a3 = 1;
            a6 = 2;
        }
        else if (IDNVplay == 2) {
            a2 = 0;
            a4 = 1;
            a5 = 2;
        }

        timeMachineGun = timerunPK[0];
        timeBoom = timerunPK[1];
        timeBattu = timerunPK[2];
        timex2Dame = timerunPK[3];
        timeAddGunLaze = timerunPK[4];
        timex2coin = timerunPK[5];
        timex2stopEnemy = timerunPK[6];

        // Mana carries over from the previous scene unless it ran out or the last session ended in
        // a win or a close. saveclose is consumed here, and savewin later in showJoy.
        if (manaAll <= 0 || savewin || saveclose) {
            saveclose = false;
            manaAll = loading_shop.ManaCB_CharPlay + (int)(loading_shop.lv_CharPlay * loading_shop.MpUp_CharPlay);
        }
        // For example, base mana 50 at level 3 with a per-level gain of 2.5 gives 50 + (int)7.5 =
        // 57.
        manaallOld = loading_shop.ManaCB_CharPlay + (int)(loading_shop.lv_CharPlay * loading_shop.MpUp_CharPlay);
        Txt_manaAll.text = manaallOld.ToString();
        Txt_mana.text = manaAll.ToString();
        imageMana.fillAmount = manaAll / manaallOld;
        // Starts the regeneration loop described at timemana.
        StartCoroutine(timemana(1));
        Txt_wave.text = PlayerPrefs.GetInt("WaveMap").ToString();
        controlCoin = Scrpit_Coin.instance;

        // A stored level of 0 means none has been saved yet, so the player starts at level 1.
        if (PlayerPrefs.GetInt("LV") == 0) {
            intLV = 1;
            PlayerPrefs.SetInt("LV", intLV);
            PlayerPrefs.Save();
        }
        intLV = PlayerPrefs.GetInt("LV");
        explv = PlayerPrefs.GetInt("expsave");
        // Integer maths gives 100 plus 20 per level; for example, level 3 needs 100 + 3*100*20/100
        // = 160 experience.
        expUplv = 100 + intLV * 100 * 20 / 100;
        img_lv.fillAmount = (float)explv / expUplv;
        Txt_LV.text = intLV.ToString();
        // The first wave banner appears after 3 s; until then intWave is 0.
        Invoke("showWaveMap", 3);
        controll_sound.instance.starrNew();
        // A saved nhanqua value above zero is counted down once a second by chayNhanqua.
        if (PlayerPrefs.GetInt("nhanqua") > 0) {
            timenhanquax = PlayerPrefs.GetInt("nhanqua");
            InvokeRepeating("chayNhanqua", 1, 1);
        }
        loadWaves();
        vib();
    }

    public void Resetmana() {
        manaAll = loading_shop.ManaCB_CharPlay + (int)(loading_shop.lv_CharPlay * loading_shop.MpUp_CharPlay);
        Txt_mana.text = manaAll.ToString();
        imageMana.fillAmount = manaAll / manaallOld;
    }

    void loadWaves() {
        // Random.Range with int bounds excludes the top, so waveMap is 1, 2 or 3.
        int waveMap = UnityEngine.Random.Range(1, 4);
        // The row is the saved WaveMap plus one, capped at row 5 once WaveMap reaches 5.
        if (PlayerPrefs.GetInt("WaveMap") < 5) {
            for (int i = 1; i < 8; i++) {
                slwaveJson.Add(Loading.instance.GetInfoWave(waveMap, PlayerPrefs.GetInt("WaveMap") + 1, i));
            }
        }
        else {
            for (int i = 1; i < 8; i++) {
                slwaveJson.Add(Loading.instance.GetInfoWave(waveMap, 5, i));
            }
        }
        // Zero entries are dropped, so the list length is the number of real waves. For example,
        // {5, 8, 0, 0, 0, 0, 0} becomes {5, 8}, giving 13 enemies in total and a wave count of 2.
        slwaveJson.RemoveAll(s => s == 0);
        Controll_map.instance.SL_EnemyMap = slwaveJson.Sum();
        slenemyOld = SLenemy = Controll_map.instance.SL_EnemyMap;
        txt_notificationAll.text = slwaveJson.Count.ToString();
    }

    void showJoy() {
        // savewin is cleared only here, after Start has used it for the mana refill.
        savewin = false;
        Txt_HP.text = ((int)StickmanControl.HP).ToString();
        Txt_HPOld.text = (loading_shop.HPCB_CharPlay + (int)(loading_shop.lv_CharPlay * loading_shop.HpUp_CharPlay)).ToString();
        // Maximum HP kept for hpimg; it is 0 until this runs.
        hpx = loading_shop.HPCB_CharPlay + (int)(loading_shop.lv_CharPlay * loading_shop.HpUp_CharPlay);
        img_HP.fillAmount = StickmanControl.HP / hpx;
        settingx.resetJoy();
    }

    void posi() {
        charPlay.transform.position = positionChar.transform.position;
    }

    public void dadadadadad() {
        Time.timeScale = 1;
        LoadingScene.LoadScene(SceneName.main, 1.2f, Color.black);
    }


    private void Update() {


        // Time.timeScale is set back to 1 before each scene load so the next scene does not
        // inherit a slowed or paused clock.
        if (Input.GetKeyDown(KeyCode.C)) {
            Time.timeScale = 1;
            LoadingScene.LoadScene(SceneName.main, 1.2f, Color.black);
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            Time.timeScale = 1;
            LoadingScene.LoadScene(SceneName.main_Home, 1.2f, Color.black);
        }


        if (Input.GetKeyDown(KeyCode.Q)) {
            Time.timeScale = 0.5f;
        }

        if (Input.GetKeyDown(KeyCode.A)) {
            // pauseTime is cleared without resetting timex2stopEnemy, so the next activation
            // starts from whatever time was left.
            pauseTime = false;
        }

        // Each of the seven blocks follows one pattern. While the flag is set, the timer counts
        // down and the overlay fill shows remaining / duration; for example, 9 s left of 20 gives
        // 0.45. At zero the flag clears, the timer is restored and the overlay is hidden.
        if (checkTimeMachineGun == true) {
            if (timeMachineGun > 0) {
                timeMachineGun -= Time.deltaTime;
                buttonAlpha[a0].fillAmount = timeMachineGun / timerunPK[0];

            }

            if (timeMachineGun <= 0) {
                checkTimeMachineGun = false;
                timeMachineGun = timerunPK[0];
                buttonAlpha[a0].fillAmount = 1;
                buttonAlpha[a0].gameObject.SetActive(false);

            }
        }


        if (checktimeBoom == true) {
            if (timeBoom > 0) {
                timeBoom -= Time.deltaTime;
                buttonAlpha[a1].fillAmount = timeBoom / timerunPK[1];

            }

            if (timeBoom <= 0) {
                checktimeBoom = false;
                timeBoom = timerunPK[1];
                buttonAlpha[a1].fillAmount = 1;
                buttonAlpha[a1].gameObject.SetActive(false);

            }
        }


        if (undying == true) {
            if (timeBattu > 0) {
                timeBattu -= Time.deltaTime;
                buttonAlpha[a2].fillAmount = timeBattu / timerunPK[2];

            }

            if (timeBattu <= 0) {
                undying = false;
                timeBattu = timerunPK[2];
                buttonAlpha[a2].fillAmount = 1;
                buttonAlpha[a2].gameObject.SetActive(false);

            }
        }


        if (x2Dame == true) {
            if (timex2Dame > 0) {
                timex2Dame -= Time.deltaTime;
                buttonAlpha[a3].fillAmount = timex2Dame / timerunPK[3];

            }

            if (timex2Dame <= 0) {
                x2Dame = false;
                timex2Dame = timerunPK[3];
                buttonAlpha[a3].fillAmount = 1;
                buttonAlpha[a3].gameObject.SetActive(false);
            }
        }


        if (checkTimeGunLaze == true) {
            if (timeAddGunLaze > 0) {
                timeAddGunLaze -= Time.deltaTime;
                buttonAlpha[a4].fillAmount = timeAddGunLaze / timerunPK[4];

            }

            if (timeAddGunLaze <= 0) {
                checkTimeGunLaze = false;
                timeAddGunLaze = timerunPK[4];
                buttonAlpha[a4].fillAmount = 1;
                buttonAlpha[a4].gameObject.SetActive(false);

            }
        }

        if (x2Coin == true) {
            if (timex2coin > 0) {
                timex2coin -= Time.deltaTime;
                buttonAlpha[a5].fillAmount = timex2coin / timerunPK[5];

            }
            if (timex2coin <= 0) {
                x2Coin = false;
                timex2coin = timerunPK[5];
                buttonAlpha[a5].fillAmount = 1;
                buttonAlpha[a5].gameObject.SetActive(false);
            }
        }

        if (pauseTime == true) {
            if (timex2stopEnemy > 0) {
                timex2stopEnemy -= Time.deltaTime;
                buttonAlpha[a6].fillAmount = timex2stopEnemy / timerunPK[6];


            }
            if (timex2stopEnemy <= 0) {
                pauseTime = false;
                timex2stopEnemy = timerunPK[6];
                buttonAlpha[a6].fillAmount = 1;
                buttonAlpha[a6].gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// a is a power-up number. Nothing happens while the player is dead or mana is below the cost.
    /// Otherwise the cost is taken, the mana bar and text are updated, the overlay buttonAlpha[a]
    /// is shown, and the branch for a starts the effect if it is not already running.
    /// </summary>
    public void nvall(int a) {
        if (!StickmanControl.instance.boolplayDie) {
            if (manaAll >= employMana[a]) {
                manaAll = manaAll - employMana[a];
                imageMana.fillAmount = manaAll / manaallOld;
                Txt_mana.text = manaAll.ToString();
                buttonAlpha[a].gameObject.SetActive(true);
                if (a == 0) {
                    if (checkTimeMachineGun == false) {
                        checkTimeMachineGun = true;
                        pkPlay[0].transform.position = new Vector3(charPlay.transform.position.x, charPlay.transform.position.y, charPlay.transform.position.z);
                        pkPlay[0].SetActive(true);
                        // The gun object is hidden after 6 s, though its timer runs for
                        // timerunPK[0].
                        StartCoroutine(enlibeGun(6));
                        controll_sound.Play2D(EffectName.button_click);
                    }

                }
                else if (a == 1) {
                    if (checktimeBoom == false) {
                        checktimeBoom = true;
                        // Taken from the pool and placed one unit above the character.
                        MachineGun = PoolsControll.GetObjectPool(pkPlay[1]);
                        MachineGun.transform.position = new Vector3(charPlay.transform.position.x, charPlay.transform.position.y + 1f, charPlay.transform.position.z);
                        controll_sound.Play2D(EffectName.button_click);
                    }

                }
                else if (a == 2) {
                    if (undying == false) {
                        undying = true;
                        boolundying = true;
                        objBattu.SetActive(true);
                        controll_sound.Play2D(EffectName.itembattu);
                        // The shield visual and boolundying end after 3 s; undying itself lasts
                        // timerunPK[2].
                        StartCoroutine(enlibebattu(3));
                    }

                }
                else if (a == 3) {
                    // Power-ups 3 to 6 only raise a flag here; their effect comes from whatever
                    // reads the flag.
                    if (x2Dame == false) {
                        x2Dame = true;
                        controll_sound.Play2D(EffectName.button_click);
                    }

                }
                else if (a == 4) {
                    if (checkTimeGunLaze == false) {
                        checkTimeGunLaze = true;
                        controll_sound.Play2D(EffectName.button_click);
                    }
                }
                else if (a == 5) {
                    if (x2Coin == false) {
                        x2Coin = true;
                        controll_sound.Play2D(EffectName.button_click);
                    }

                }
                else if (a == 6) {
                    if (pauseTime == false) {
                        pauseTime = true;
                        controll_sound.Play2D(EffectName.button_click);
                    }

                }
            }
        }
    }


    IEnumerator enlibeGun(float seconds) {
        yield return new WaitForSeconds(seconds);
        pkPlay[0].SetActive(false);
    }

    IEnumerator enlibebattu(float seconds) {
        yield return new WaitForSeconds(seconds);
        objBattu.SetActive(false);
        boolundying = false;
    }
    int timeMana;
    /// <summary>
    /// Restarts itself every second, and every fifth tick adds one mana up to the maximum. That is
    /// one point per 5 s, so 40 of 57 reaches 57 after 85 s.
    /// </summary>
    IEnumerator timemana(float seconds) {
        yield return new WaitForSeconds(seconds);
        timeMana++;
        if (timeMana % 5 == 0) {
            if (manaAll < manaallOld) {
                manaAll++;
                Txt_mana.text = manaAll.ToString();
                imageMana.fillAmount = manaAll / manaallOld;

            }
        }
        StartCoroutine(timemana(1));

    }

    int Score = 0;
    /// <summary>
    /// Called per kill with the experience earned. It counts score, lowers the remaining-enemy
    /// count for the wave bar, adds experience and advances the wave once the current wave's kills
    /// are reached.
    /// </summary>
    public void ScoreIngame(int exp) {
        Score++;
        SLenemy--;
        Txt_Score.text = Score.ToString();
        img_wave.fillAmount = SLenemy / slenemyOld;
        // Once every enemy on the map is dead, the saved wave index goes up by one. loadWaves reads
        // that value on the next load to pick a harder row.
        if (SLenemy <= 0) {
            PlayerPrefs.SetInt("WaveMap", LoadingScene.instance.intWave + 1);
            PlayerPrefs.Save();
            LoadingScene.instance.intWave++;
        }
        // Experience is added only while it has not passed the threshold, and on level-up the
        // surplus carries over. For example, at level 1 (needs 120) with 110 experience, gaining
        // 25 gives 135, so the player reaches level 2 with 140 needed and 15 kept.
        if (explv <= expUplv) {
            explv += exp;
            if (explv >= expUplv) {
                int du = explv - expUplv;
                intLV++;
                explv = 0;
                expUplv = 100 + intLV * 100 * 20 / 100;
                explv += du;
                Txt_LV.text = intLV.ToString();
                PlayerPrefs.SetInt("LV", intLV);
                PlayerPrefs.Save();
            }
            // expsave is set but not saved here; it is written by the next PlayerPrefs.Save.
            PlayerPrefs.SetInt("expsave", explv);
            img_lv.fillAmount = (float)explv / expUplv;
        }


        // Counts the kill toward the current wave only while a further wave exists, and announces
        // the next wave when the count reaches that wave's size. With {5, 8}, the fifth kill in
        // wave 1 moves to wave 2, after which this block no longer runs.
        if (intWave < slwaveJson.Count) {
            slwaveJsonOld[intWave - 1]++;
            if (slwaveJsonOld[intWave - 1] >= slwaveJson[intWave - 1]) {
                showWaveMap();
                Controll_map.instance.slOneWave = 0;
            }
        }
    }

    [SerializeField] GameObject Prefabcoin;
    public Transform positionCoin;
    GameObject Objcoin;
    /// <summary>
    /// Takes a pooled coin text, puts it at a random point within radius of positions and shows the
    /// amount.
    /// </summary>
    public void InstantiateCoin(int coins, Vector3 positions) {
        Objcoin = PoolsControll.GetObjectPool(Prefabcoin);
        randomVec = GetRandomVector(positions);
        Objcoin.transform.position = randomVec;
        Objcoin.GetComponent<Scrpit_Text>().showcoin(coins);
    }
    float radius = 1.5f;
    Vector3 randomVec;

    public GameObject timerunend;
    /// <summary>
    /// With waves left, raises intWave, shows its number and slides the banner in, then hides it
    /// after 1 s. After the last wave it only schedules outWave after 3 s.
    /// </summary>
    public void showWaveMap() {

        notificationWave.gameObject.SetActive(true);
        if (intWave < slwaveJson.Count) {
            intWave++;
            txt_notification.text = intWave.ToString();
            for (int i = 0; i < 2; i++) {
                tranfWave[i].PlayForward();
            }
            Invoke("outWave", 1f);
        }
        else {
            Invoke("outWave", 3f);
        }
    }
    /// <summary>
    /// Slides the banner out; once intWave exceeds the wave count it opens the win panel.
    /// </summary>
    void outWave() {

        for (int i = 0; i < 2; i++) {
            tranfWave[i].PlayReverse();
        }
        if (intWave > slwaveJson.Count) {
            bestScore(1);
        }
    }

    /// <summary>
    /// Shows the end countdown object, opens the win panel after 5 s and sets savewin so the next
    /// session starts with full mana.
    /// </summary>
    public void endgameok() {
        timerunend.SetActive(true);
        Invoke("outWave111", 5);
        savewin = true;
    }

    void outWave111() {
        bestScore(1);
    }

    Vector3 GetRandomVector(Vector3 vec) {
        // Random point inside a sphere of radius 1.5 around vec, so z varies as well.
        return UnityEngine.Random.insideUnitSphere * radius + vec;
    }


    float hpx;
    /// <summary>
    /// Fill is hp over maximum HP; for example, 30 of 120 fills a quarter.
    /// </summary>
    public void hpimg(float hp) {
        img_HP.fillAmount = hp / hpx;
    }

    [Header("best Score")]
    public GameObject[] objWIn;
    public TweenPosition[] buttonBest;
    /// <summary>
    /// a == 0 shows the lose layout (objWIn 3 and 6). Any other value marks the win on
    /// StickmanControl, plays the win sound and shows objWIn 4 and 5. endGame runs first, so the
    /// best score shown already includes this run, and buttonBest needs at least nine entries.
    /// </summary>
    public void bestScore(int a) {
        UnityEngine.Debug.Log("win chua");
        endGame();
        objWIn[0].SetActive(true);
        objWIn[1].GetComponent<Text>().text = PlayerPrefs.GetInt("BestScore").ToString();
        objWIn[2].GetComponent<Text>().text = LoadingScene.instance.intWave.ToString();
        // An interstitial ad is requested each time a result panel opens.
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd();
        if (a == 0) {
            controll_sound.Play2D(EffectName.close);
            UnityEngine.Debug.Log("win chua1");
            objWIn[3].SetActive(true);
            objWIn[4].SetActive(false);
            objWIn[6].SetActive(true);
            objWIn[5].SetActive(false);
        }
        else {
            UnityEngine.Debug.Log("win chua2");
            StickmanControl.instance.gamewin = true;

            controll_sound.Play2D(EffectName.win);
            controll_sound.Pause2D(EffectName.canhbao);
            controll_sound.Play2DLoopItem(2, false);

            objWIn[3].SetActive(false);
            objWIn[4].SetActive(true);
            objWIn[5].SetActive(true);
            objWIn[6].SetActive(false);

        }
        for (int i = 0; i < 9; i++) {
            buttonBest[i].ResetToBeginning();
            buttonBest[i].enabled = true;
        }
    }

    void endGame() {
        // An equal score also rewrites the stored best because the test is <=.
        if (PlayerPrefs.GetInt("BestScore") <= Score) {
            PlayerPrefs.SetInt("BestScore", Score);
            PlayerPrefs.Save();
        }
    }

    [Header("best Score")]
    public GameObject[] objClose;
    public TweenPosition[] buttonClose;
    /// <summary>
    /// Shows the close panel with this run's score and the wave reached and replays six tweens; it
    /// does not update the best score.
    /// </summary>
    public void Closegame() {
        controll_sound.Play2D(EffectName.close);
        controll_sound.Pause2D(EffectName.canhbao);
        objClose[0].SetActive(true);
        objClose[1].GetComponent<Text>().text = Score.ToString();
        objClose[2].GetComponent<Text>().text = LoadingScene.instance.intWave.ToString();
        for (int i = 0; i < 6; i++) {
            buttonClose[i].ResetToBeginning();
            buttonClose[i].enabled = true;
        }
    }
    

    int timenhanquax = 0;

    /// <summary>
    /// Runs every second once Start begins it and lowers the stored nhanqua countdown by one until
    /// it reaches 0, saving each step.
    /// </summary>
    void chayNhanqua() {
        if (timenhanquax > 0) {
            timenhanquax--;
            PlayerPrefs.SetInt("nhanqua", timenhanquax);
            PlayerPrefs.Save();
        }
    }

    public void showHPMPSett() {
        Txt_HPSetting.text = ((int)StickmanControl.HP).ToString();
        Txt_MPSetting.text = manaAll.ToString();
    }

    /// <summary>
    /// Static, so the vibration setting lasts across scenes but is not written to PlayerPrefs here;
    /// false shows the on icon.
    /// </summary>
    public static bool boolVib;
    [SerializeField] Sprite img_Vibon, img_Viboff;
    [SerializeField] Image obj_Vib;
    void vib() {
        if (!boolVib) {
            obj_Vib.sprite = img_Vibon;
        }
        else {
            obj_Vib.sprite = img_Viboff;
        }
    }
    /// <summary>
    /// Flips boolVib and refreshes the icon.
    /// </summary>
    public void clickVib() {
        if (!boolVib) {
            boolVib = true;
        }
        else {
            boolVib = false;
        }
        vib();
    }
}
