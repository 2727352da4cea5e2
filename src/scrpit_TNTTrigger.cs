/*
 * Explosion area that plays the blast sound when it starts. It destroys anything tagged ThungGoNo
 * that enters and passes 5000 to GetHitAI on StickAI objects.
 */
using UnityEngine;

public class scrpit_TNTTrigger : MonoBehaviour {

	
	private string EnemyTargetthung = "ThungGoNo";
	private string EnemyTargetEnemy = "StickAI";

	float dameEnemy;

	// Use this for initialization
	void Start () {
		controll_sound.Play2D(EffectName.no, 0);
		dameEnemy = 5000;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == EnemyTargetthung)
		{
			Destroy(other.gameObject);
		}	
		else if (other.tag == EnemyTargetEnemy)
		{
			other.GetComponent<StickmanAI>().GetHitAI(dameEnemy);
		}
	}
}
