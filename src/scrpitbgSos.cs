using UnityEngine;

public class scrpitbgSos : MonoBehaviour {

	public StickmanControl stick;
	public Animator isAnim;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void bgsos()
	{
		// The flag is cleared first, so the stop animation plays once for each time checkbgsos is
		// set.
		if (stick.checkbgsos)
		{
			stick.checkbgsos = false;
			isAnim.Play("StopbgSoS");
		}
	}
}
