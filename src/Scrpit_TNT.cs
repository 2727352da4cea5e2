/*
 * Explosive that goes off only on the first Trigger call. It places a pooled explosion here at
 * once; 0.1 s later it plays the sound and shows its first child, and after another 0.1 s it
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Scrpit_TNT : MonoBehaviour {

	bool check_vacham;
	public TAG taolavinh;

	public bool vcv;
	public GameObject explosion;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void axcc()
	{	
		// Outside the scene named main, the sound, the child and the destroy are all skipped, and
		// the object stays.
		if (SceneManager.GetActiveScene().name != "main")
			return;
			
		controll_sound.Play2D(EffectName.no, 0);
		transform.GetChild(0).gameObject.SetActive(true);
		Invoke("dell", 0.1f);
	}

	void dell()
	{

		Destroy(gameObject);
	}

	public void Trigger()
	{
		if (!check_vacham)
		{
			check_vacham = true;
			
			if (!vcv)
			{
				Invoke("axcc", 0.1f);
				PoolsControll.GetObjectPool(explosion).transform.position = transform.position;
			}

		}
	
	}
}
