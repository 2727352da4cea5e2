/*
 * Audio singleton that plays music, one-shot effects and two looping channels, and stores the
 * on/off flags in PlayerPrefs. Awake keeps the first instance across scene loads, destroys later
 * copies, restores the saved flags, applies the music state and saves. Static methods go through
 * instance, so it must exist before they are called. starrNew and starrNewHome attach the toggle
 * buttons of the main and home scenes. clickSound and clickMusic flip a flag, swap the sprite and
 * save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class controll_sound : MonoBehaviour
{
    /// <summary>
    /// Indexed by the integer value of EffectName, so list order must match the enum; the
    /// effectName field is not consulted.
    /// </summary>
    [SerializeField] private List<SoundEffectValue> lstSound = new List<SoundEffectValue>();
    public static controll_sound instance;
    public AudioSource musicSource;
    public AudioSource effectSourse;
    public AudioSource Sunglaze;
    public AudioSource Itemlaze;


    [SerializeField]
    private Sprite img_On;
    [SerializeField]
    private Sprite img_Off;

    [SerializeField] private GameObject obj_Sound;
    [SerializeField] private GameObject obj_Music;
    private int checkSound;
    private int checkMusic;
    public bool musicOff;
    public bool effectOff;
    public AudioClip[] musicClips;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            // Returning here keeps the duplicate from rereading and rewriting the settings before
            // it is destroyed.
            return;
        }

        DontDestroyOnLoad(gameObject);


        if (PlayerPrefs.HasKey(StringName.IS_SAVED)) {
            effectOff = PlayerPrefs.GetInt(StringName.SOUND_OFF) == 0 ? false : true;
            // Read inverted: TurnOnOffMusic below flips it back as it starts or stops the music.
            musicOff = PlayerPrefs.GetInt(StringName.MUSIC_OFF) == 0 ? true : false;
        }
        else {
            effectOff = false;
            // On the first run, music starts as "off" here so the toggle below turns it on and
            // starts playback.
            musicOff = true;
        }
        TurnOnOffMusic();
        // Saving sets IS_SAVED, so sprite updates in starrNew and starrNewHome apply from now on.
        SaveSound();
        
    }
    public static bool TurnOnOffEffect(){
        instance.effectOff = !instance.effectOff;
        return instance.effectOff;
    }
    void Start()
     {
    }

    public void starrNew() {
        if (SceneManager.GetActiveScene().name != "main") {
            return;
        }
        // clickSoundMusic[0] is the effects button and [1] the music button; the home scene
        // version uses the same order.
        obj_Sound = Controll_game.instance.clickSoundMusic[0];
        obj_Music = Controll_game.instance.clickSoundMusic[1];
        if (PlayerPrefs.HasKey(StringName.IS_SAVED)) {
            if (effectOff) {
            obj_Sound.GetComponent<Image>().sprite = img_Off;
            }
            else {
                obj_Sound.GetComponent<Image>().sprite = img_On; 
            }
            if (musicOff) {
                obj_Music.GetComponent<Image>().sprite = img_Off;
            }
            else {
                obj_Music.GetComponent<Image>().sprite = img_On;
            }   
        }
    }

    public void starrNewHome() {
        if (SceneManager.GetActiveScene().name != "home") {
            return;
        }
        obj_Sound = Controll_Home.instance.clickSoundMusic[0];
        obj_Music = Controll_Home.instance.clickSoundMusic[1];
        if (PlayerPrefs.HasKey(StringName.IS_SAVED)) {
            if (effectOff) {
                obj_Sound.GetComponent<Image>().sprite = img_Off;
            }
            else {
                obj_Sound.GetComponent<Image>().sprite = img_On; 
            }
            if (musicOff) {
                obj_Music.GetComponent<Image>().sprite = img_Off;
            }
            else {
                obj_Music.GetComponent<Image>().sprite = img_On;
            }   
        }
    }

    

    public static void PlayMusic(int index)
    {
        if (instance.musicOff || !instance.musicSource) return;
        // An index past musicClips leaves the current clip in place and plays that instead.
        if (index < instance.musicClips.Length) {
            instance.musicSource.clip = instance.musicClips[index];
        }
        if (instance.musicSource.enabled) {
            instance.musicSource.Play();
        }
    }

    public void clickSound() {
        if (TurnOnOffEffect())
        {
            obj_Sound.GetComponent<Image>().sprite = img_Off;
        }
        else
        {
            obj_Sound.GetComponent<Image>().sprite = img_On;
        }
        SaveSound();
    }

    public void clickMusic()
    {
        if (TurnOnOffMusic())
        {
            obj_Music.GetComponent<Image>().sprite = img_Off;
        }
        else
        {
            obj_Music.GetComponent<Image>().sprite = img_On;
        }
        SaveSound();
    }

    public void SaveSound()
    {
        PlayerPrefs.SetInt(StringName.MUSIC_OFF,musicOff==true?1:0);
        PlayerPrefs.SetInt(StringName.SOUND_OFF, effectOff == true ? 1 : 0);
        PlayerPrefs.SetString(StringName.IS_SAVED, "true");
    }

    public static bool TurnOnOffMusic()
    {
        instance.musicOff = !instance.musicOff;
        // Without a musicSource the flag still flips, but true is returned whatever its new value.
        if (!instance.musicSource) return true;
        if (instance.musicOff) instance.musicSource.Stop();
        else instance.musicSource.Play();
        return instance.musicOff;
    }

    public static void Play2D(EffectName effect, int index = 0)
    {
        // Clamps index to the last clip. Example: 3 clips and index 5 gives index 2. lstClip must
        // not be empty.
        index =  instance.lstSound[(int)effect].lstClip.Length <= index ? instance.lstSound[(int)effect].lstClip.Length - 1 : index;
        Play2D(instance.lstSound[(int)effect].lstClip[index]);
    }

    public static void Play2D(AudioClip clip)
    {
        if (instance.effectOff) {
            return;
        }
        instance.effectSourse.PlayOneShot(clip);
    }



    public static void Pause2D(EffectName effect, int index = 0)
    {
        index =  instance.lstSound[(int)effect].lstClip.Length <= index ? instance.lstSound[(int)effect].lstClip.Length - 1 : index;
        Pause2D(instance.lstSound[(int)effect].lstClip[index]);
    }

    /// <summary>
    /// clip is not used: Stop halts everything on effectSourse, including any other one-shots still
    /// playing.
    /// </summary>
    public static void Pause2D(AudioClip clip)
    {
        if (instance.effectOff)
        {
            return;
        }
        instance.effectSourse.Stop();
    }

    /// <summary>
    /// Sunglaze is a separate looping channel fed from musicClips and gated by the music setting.
    /// Passing false stops it and clears its clip.
    /// </summary>
    public static void Play2DLoop( int index, bool Loopx)
    {
        if (instance.musicOff || !instance.musicSource) return;
        if (index < instance.musicClips.Length)
        {
            instance.Sunglaze.clip = instance.musicClips[index];
        }
        if (Loopx)
        {
            instance.Sunglaze.Play();
        }
        else {
            instance.Sunglaze.Stop();
            instance.Sunglaze.clip = null;
        }
    }

    /// <summary>
    /// Same as Play2DLoop but on the Itemlaze channel, so the two loops can run at once.
    /// </summary>
    public static void Play2DLoopItem( int index, bool Loopx)
    {
        if (instance.musicOff || !instance.musicSource) return;
        if (index < instance.musicClips.Length)
        {
            instance.Itemlaze.clip = instance.musicClips[index];
        }
        if (Loopx)
        {
            instance.Itemlaze.Play();
        }
        else {
            instance.Itemlaze.Stop();
            instance.Itemlaze.clip = null;
        }
    }
}

[System.Serializable]
class SoundEffectValue
{
    public EffectName effectName;
    public AudioClip[] lstClip;
}

/// <summary>
/// PlayerPrefs key names shared by the save and load code above.
/// </summary>
public class StringName {
    public const string IS_SAVED = "is_saved";
    public const string auto = "auto_off";
    public const string MUSIC_OFF = "music_off";
    public const string SOUND_OFF = "sound_off";
}
