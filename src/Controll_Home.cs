/*
 * Runs the home screen. On start it checks the saved date for a daily reward, starts the home
 * music, spawns a random level prefab with a matching background behind the menu, and starts the
 * menu tweens a moment later. show_Day decides whether the reward panel opens, Bonus_game lays out
 * the day slots and wires the claim button, and claimDaily pays coins, advances the saved day
 * index and saves. The shop methods and number keys reverse or replay the same UINGU tweens and
 * switch the UIAnimation components.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controll_Home : MonoBehaviour {
    /// <summary>
    /// Set in Awake so other scripts reach the active home controller.
    /// </summary>
    public static Controll_Home instance;
    public GameObject OBJ_Daily;
    public static System.DateTime time_Day;
    /// <summary>
    /// Cleared by show_Day when the stored date is not today; while it stays true the reward panel
    /// is not opened.
    /// </summary>
    public static bool hasFile;
    /// <summary>
    /// The Inspector value is the day index a broken streak restarts from; Bonus_game and
    /// claimDaily overwrite it with the current index.
    /// </summary>
    public int LVDay;
    public GameObject[] obj_nenden;
    public GameObject[] CLick_taiNguyen;
    public GameObject sprite_dailyAll;
    public GameObject[] sprite_daily;
    public GameObject[] clickSoundMusic;
    int int_Day;
    public TweenScale[] UINGU;
    public Scrpit_hieuung[] txtx;
    public GameObject[] UIAnim, dayOBJ;
    public GameObject dailockOBJ;
    /// <summary>
    /// Static, so intWave is reset to 0 only on the first home visit of a run.
    /// </summary>
    public static bool onefirst;
    public GameObject[] imgBG;
    private void Awake() {
        instance = this;
    }

    void Start() {
        show_Day();
        controll_sound.instance.starrNewHome();
        if (!onefirst) {
            onefirst = true;
            LoadingScene.instance.intWave = 0;
        }
        Invoke("tuvcl", .01f);
        // rdomALL runs first because InstantiateMap reads rdALl.
        LoadingScene.instance.rdomALL();
        InstantiateMap();
    }

    void InstantiateMap() {
        int rdx = LoadingScene.instance.rdALl;
        GameObject callEnemy = (GameObject)Instantiate(Resources.Load("Level/Level" + rdx), transform.position, transform.rotation);
        callEnemy.transform.position = new Vector2(-12, 0);
        // Four ranges pick the background: 1-21, 22-41, 42-52 and 53-60. For example, 30 shows
        // imgBG[1], and a value above 60 shows none.
        if (rdx <= 21) {
            imgBG[0].SetActive(true);
        }
        else if (rdx > 21 && rdx <= 41) {
            imgBG[1].SetActive(true);
        }
        else if (rdx > 41 && rdx <= 52) {
            imgBG[2].SetActive(true);
        }
        else if (rdx > 52 && rdx <= 60) {
            imgBG[3].SetActive(true);
        }
    }

    public void tuvcl() {
        for (int i = 0; i < 3; i++) {
            UINGU[i].PlayReverse();
        }
        for (int k = 0; k < 3; k++) {
            UINGU[k].PlayForward();
        }
        for (int p = 0; p < 8; p++) {
            UIAnim[p].GetComponent<UIAnimation>().enabled = true;
        }
    }

    public void shopGetin() {
        for (int i = 0; i < 3; i++) {
            UINGU[i].PlayReverse();
        }
        for (int p = 0; p < 8; p++) {
            UIAnim[p].GetComponent<UIAnimation>().enabled = false;
        }
    }


    /// <summary>
    /// Replays the tweens but leaves the UIAnimation components that shopGetin disabled.
    /// </summary>
    public void shopGetout() {
        for (int k = 0; k < 3; k++) {
            UINGU[k].PlayForward();
        }
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            for (int i = 0; i < 3; i++) {
                UINGU[i].PlayReverse();
            }
            for (int p = 0; p < 4; p++) {
                UIAnim[p].GetComponent<UIAnimation>().enabled = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha2)) {
            for (int k = 0; k < 3; k++) {
                UINGU[k].PlayForward();
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha3)) {
            for (int p = 0; p < 4; p++) {
                UIAnim[p].GetComponent<UIAnimation>().enabled = true;
            }
        }
    }




    void show_Day() {
        SaveLoad _SaveLoad = new SaveLoad();
        _SaveLoad.loadDay();
        int ngaymoi = System.DateTime.Now.Day;
        int thangmoi = System.DateTime.Now.Month;
        int namymoi = System.DateTime.Now.Year;
        System.DateTime dt = Controll_Home.time_Day;
        // Counts whole calendar days with times ignored, so 23:59 yesterday to 00:01 today gives
        // 1.
        System.TimeSpan ts = System.DateTime.Now.Date - dt.Date;
        int songay = ts.Days;
        if (dt.Day != ngaymoi || dt.Month != thangmoi || dt.Year != namymoi) {
            Controll_Home.hasFile = false;
            PlayerPrefs.SetInt("Checknhanqua", 2);
            UnityEngine.Debug.Log(dt.Day + "_" + ngaymoi);
        }
        int LVx1 = PlayerPrefs.GetInt("Daily_day");
        // The panel opens only for an unclaimed day with a saved index below 5. A gap of more than
        // one day restarts at LVDay and saves it; for example, a last claim three days ago gives
        // songay 3. A gap of 0 or 1 continues from the saved index.
        if (!Controll_Home.hasFile && LVx1 < 5) {
            if (songay > 1) {
                PlayerPrefs.SetInt("Daily_day", LVDay);
                PlayerPrefs.Save();
                Bonus_game(LVDay);
            }
            else {
                Bonus_game(LVx1);
            }
        }
    }



    /// <summary>
    /// Dayx becomes the current slot: that slot is uncovered, its button is enabled and claimDaily
    /// is wired to the claim button. Earlier slots show their claimed sprite and later ones stay
    /// covered. A Dayx that is not below obj_nenden.Length uncovers nothing and leaves int_Day
    /// unchanged.
    /// </summary>
    public void Bonus_game(int Dayx) {
        controll_sound.Play2D(EffectName.daily);
        OBJ_Daily.SetActive(true);
        LVDay = Dayx;
        for (int i = 0; i < obj_nenden.Length; i++) {
            if (i == LVDay) {
                obj_nenden[i].SetActive(false);
                CLick_taiNguyen[i].GetComponent<Button>().enabled = true;
                int_Day = i;
                sprite_dailyAll.GetComponent<Button>().onClick.AddListener(() => claimDaily());
                dayOBJ[i].SetActive(true);
            }
            else {
                obj_nenden[i].SetActive(true);
                if (i < LVDay) {
                    sprite_daily[i].SetActive(true);
                }
            }
        }
    }


    /// <summary>
    /// Pays 100 coins times (slot + 1) for slots 0 to 6; for example, slot 2 gives 300 and stores
    /// Daily_day 3. Other slots pay nothing. The date and coins are then saved and the panel
    /// closed.
    /// </summary>
    void claimDaily() {
        LVDay += 1;
        PlayerPrefs.SetInt("Daily_day", LVDay);
        PlayerPrefs.Save();
        if (int_Day == 0) {
            Scrpit_Coin.instance.coin += 100;
        }
        else if (int_Day == 1) {
            Scrpit_Coin.instance.coin += 200;
        }
        else if (int_Day == 2) {
            Scrpit_Coin.instance.coin += 300;
        }
        else if (int_Day == 3) {
            Scrpit_Coin.instance.coin += 400;
        }
        else if (int_Day == 4) {
            Scrpit_Coin.instance.coin += 500;
        }
        else if (int_Day == 5) {
            Scrpit_Coin.instance.coin += 600;
        }
        else if (int_Day == 6) {
            Scrpit_Coin.instance.coin += 700;
        }
        SaveLoad _SaveLoad = new SaveLoad();
        _SaveLoad.saveDay();
        Scrpit_Coin.instance.saveCoin();
        OBJ_Daily.SetActive(false);
    }
}
