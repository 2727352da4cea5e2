using UnityEngine;

public class Scrpit_thunggoHp : MonoBehaviour {

	public Transform hpImg;
	float hp;
	float HpOld;
	// Use this for initialization
	void Start () {
		HpOld = hp = 50;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void hitHp(float Hpdame)
    {
        hp -= Hpdame;
		// The bar shows the remaining fraction, e.g. 20 damage from 50 gives 0.6.
		hpImg.localScale = new Vector3(hp/HpOld, 1, 1);
		if (hp<=0)
		{
			Destroy(gameObject);
		}
    }
}
