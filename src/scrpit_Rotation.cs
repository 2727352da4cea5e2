/*
 * Spinning object that, on its first collision with layer 9, becomes a trigger. From then on it is
 * pushed with a 0.2 impulse each physics step, away from parent.
 */
using UnityEngine;

public class scrpit_Rotation : MonoBehaviour 
{	
	public int speed;
	private bool vacham;
	public CircleCollider2D Circle;
	private Rigidbody2D rigid;
	private int dir;
	public float timex;

	public Transform parent;

	void Start () 
	{
		speed = 2;
		rigid = GetComponent<Rigidbody2D>();
		dir = 1;
	}

	void Update()
	{
		rota();
	}

	void FixedUpdate()
	{
		if (vacham)
		{
			rigid.AddForce(Vector2.right * dir * 0.2f, ForceMode2D.Impulse);
		}
	}

	void rota()
	{
		transform.Rotate(new Vector3(0, 0, speed * dir));
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.layer == 9)
		{
			Circle.isTrigger = true;
			if (!vacham)
			{
				// The direction is chosen only once: if parent is to the right it moves left (dir
				// -1), otherwise right.
				if (parent.position.x > transform.position.x)
				{
					dir = -1;
				}else
				{
					dir = 1;
				}
			}
			vacham = true;
		}
	}
}
