/*
 * Calls RePool timeoff seconds after each activation, because OnEnable runs every time the pooled
 * object is switched on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scrpit_poolBullet : CanPoolObject {

	public float timeoff;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable()
	{
		 StartCoroutine(dell(timeoff));
	}

	IEnumerator dell(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		RePool();
	}
}
