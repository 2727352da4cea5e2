using UnityEngine;
using UnityEngine.UI;

public class scrpit_setting : MonoBehaviour {
    
    public static scrpit_setting instance;
    [HeaderAttribute("SETTING")]
	public Text txtcontrolJoy;//switch between joystick and 2d moving
	public Text txtcontrolLang;//switch between languages

	/// <summary>
	/// Static values keep the choice across scenes for the session; nothing here writes it to disk.
	/// The language defaults to index 2.
	/// </summary>
	public static int intcontrolLang = 2;
	public static int intcontrolJoy;
	
	string[] Stringjoy = new string[] { "JOY 1", "JOY 2" };//control name
	string[] StringLang = new string[] { "langg1", "langg2", "langg3","langg4" };//language name
	int intjoy;//save value for test
	int intlang;//save value for test
	void Awake()
	{
        // The first instance is kept and later duplicates are destroyed.
        if(instance == null)
        {
            instance = this;
        }else if(instance != this)
        {
            Destroy(gameObject);
            return;
        }
    }

	// Use this for initialization
	void Start () {
		loadingSetting();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//load the settings saved from previous times
	public void loadingSetting()
	{
		intjoy = intcontrolJoy;
		intlang = intcontrolLang;
		// intcontrolJoy must be 0–1 and intcontrolLang 0–3, the bounds of the name arrays.
		txtcontrolJoy.text = Stringjoy[intjoy];
		txtcontrolLang.text = StringLang[intlang];
	}

	//reset controll
	public void resetJoy()//show joy
	{
		// Joyx needs at least two entries; only the chosen one stays active.
		for (int i = 0; i < 2; i++)
		{
			if (i == intjoy)
			{
				Controll_game.instance.Joyx[i].SetActive(true);
			}else
			{
				Controll_game.instance.Joyx[i].SetActive(false);
			}
		}
		StickmanControl.instance.showJoy(intjoy);
	}
	//switch controls
	public void clickcontrollJoy(int a)
	{	
		controll_sound.Play2D(EffectName.button_click, 0);
		// 1 steps forward and 0 steps back, wrapping: forward from 1 gives 0, and back from 0
		// gives 1. Any other value only refreshes the text.
		if (a == 1)
		{
			if (intjoy <= 1)
			{
				 intjoy = intjoy + 1;
				 if (intjoy > 1)
				 {
					 intjoy = 0;
				 }
			}
		} else if(a == 0)
		{
			if(intjoy >= 0)
			{
				intjoy = intjoy - 1;
				if (intjoy < 0)
				{
					intjoy = 1;
				}
			}
			
		}
		txtcontrolJoy.text = Stringjoy[intjoy];
		// Only the stored choice changes; resetJoy applies it.
		intcontrolJoy = intjoy;
	}
	//switch languages
	public void clickcontrollLang(int a)
	{
		controll_sound.Play2D(EffectName.button_click, 0);

		if (a == 1)
		{
			// Forward from 3 wraps to 0, and back from 0 wraps to 3.
			if (intlang <= 3)
			{
				 intlang = intlang + 1;
				 if (intlang > 3)
				 {
					 intlang = 0;
				 }
			}
		} else if(a == 0)
		{
			if(intlang >= 0)
			{
				intlang = intlang - 1;
				if (intlang < 0)
				{
					intlang = 3;
				}
			}
			
		}
		txtcontrolLang.text = StringLang[intlang];
		intcontrolLang = intlang;
	}
}
