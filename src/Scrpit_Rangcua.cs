/*
 * Deals damage per second to Player and StickAI objects while they stay inside this trigger,
 * scaled by Time.deltaTime on each callback.
 */
using UnityEngine;

public class Scrpit_Rangcua : MonoBehaviour {

	float damevc;

	private string[] otherTag = new string[2]{"Player", "StickAI"};

	public bool dameDie;

	public bool laze;

	// Use this for initialization
	void Start () {
		
		// Damage grows with the saved WaveMap value: at wave 2 it is 30 with laze and 15 without.
		// dameDie overrides both with 50000.
		if (!dameDie)
		if (laze)
		{
			damevc = 10 * (PlayerPrefs.GetInt("WaveMap") + 1);
		}
		else
		{
			damevc = 5 * (PlayerPrefs.GetInt("WaveMap") + 1);

		}else
		damevc = 50000; 
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == this.otherTag[0])
		{
			other.gameObject.GetComponent<StickmanControl>().GetHitPlay(damevc * Time.deltaTime, 0, 0);
		}
        else if (other.tag == this.otherTag[1])
		{
			other.gameObject.GetComponent<StickmanAI>().HPdame(damevc * Time.deltaTime, 1);
		}
    }
}
