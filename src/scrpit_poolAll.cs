/*
 * Calls RePool timeoff seconds after Start. Start runs only once per object, so showDell restarts
 * the same timer for later uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scrpit_poolAll : CanPoolObject {

	public float timeoff;
	void Start () {
		StartCoroutine(dell(timeoff));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void showDell() {
		StartCoroutine(dell(timeoff));
	}

	IEnumerator dell(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		RePool();
	}
}
