/*
 * Spinning item that rolls sideways along dir while vacham is false and damages what it touches:
 * 10 to StickParen and 5 to StickAI.
 */
using UnityEngine;

public class scrpit_ItemRotation : MonoBehaviour {

	public int speed;
	public int dir;

	float timex;

	private bool vacham;

	public CircleCollider2D Circle;

	private Rigidbody2D rigid;

	// Use this for initialization
	void Start () {
		speed = 2;
		rigid = GetComponent<Rigidbody2D>();
	}

	// Update is called once per frame
	void Update () {
		rota();
		timeRun();
	}
	void timeRun()
	{
		timex = timex + Time.deltaTime;

		// The collider stays off while timex builds up to 0.5 s, then turns on for a single frame
		// before timex resets. Hits can therefore register about twice a second.
		if (timex<0.5f)
		{
			Circle.enabled = false;
		}else
		{
			Circle.enabled = true;
			timex = 0;
		}
	}

	void FixedUpdate()
	{
		if (!vacham)
		{
			rigid.AddForce(Vector2.right * dir * 0.2f, ForceMode2D.Impulse);
		}
	}
	void rota()
	{
		transform.Rotate(new Vector3(0, 0, speed * dir));
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "StickParen")
		{
			other.gameObject.GetComponent<StickmanControl>().GetHitPlay(10, 0,0);
		}	else if (other.tag == "StickAI")
		{
			other.gameObject.GetComponent<StickmanAI>().HPdame(5, 1);
		}
	}
}
