using UnityEngine;

public class scrpit_AIchide : MonoBehaviour {

	
	/// <summary>
	/// Assigned in the inspector; this script has no behaviour of its own.
	/// </summary>
	public StickmanAI scrpitparen;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

	}
}
