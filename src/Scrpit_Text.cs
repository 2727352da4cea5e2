/*
 * Pooled coin popup. It is pushed upward when it appears, shows the amount given to showcoin, and
 * after desstroyCoin flies toward Controll_game's positionCoin. When it touches an object tagged
 * box_posiCoin, it adds the amount once through Scrpit_Coin.addcoin and calls RePool. OnDisable
 * restores the physics state so the next use falls and collides again.
 */
using UnityEngine;
using UnityEngine.UI;
public class Scrpit_Text : CanPoolObject {

	public Rigidbody2D objText;
	public TextMesh txtMesh;

	private int coinTxt;

	private Transform posimove;

	private Scrpit_Coin control;

	private string StringName;

    [SerializeField]
    Sprite[] SpriteCoin;

    [SerializeField]
    GameObject objspri;

    public bool coinFlow;
    bool vacham;
	// Use this for initialization
	void Start () {
		txtMesh = GetComponent<TextMesh>();

		objText.AddForce(Vector2.up*300);
		
		//tang do uu tien cua layer de tinh vao sortingLayerName
		gameObject.GetComponent<MeshRenderer>().sortingLayerName = "text";

		control = Scrpit_Coin.instance;
		this.StringName = "box_posiCoin";
	}

	public void showcoin(int a)
    {
		coinTxt = a;
        txtMesh.text = a.ToString();
    }
	// Update is called once per frame
	void Update () {
		if (coinFlow)
		{
            posimove = Controll_game.instance.positionCoin.transform;
            // Moves 0.5 units per frame, so the flight speed follows the frame rate. Reaching y
            // -12 or lower also ends the flight, without paying.
            transform.position = Vector3.MoveTowards(transform.position, posimove.transform.position, 0.5f);
            if (transform.position.y <= -12)
            {
                RePool();
            }
        }
    }

    public void Init(Vector3 pos)
    {
        objText.AddForce(Vector3.up * 300f);
    }

    public void desstroyCoin()
    {
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        GetComponent<CircleCollider2D>().isTrigger = true;
        coinFlow = true;
    }

    private void OnDisable()
    {
        GetComponent<CircleCollider2D>().isTrigger = false;
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        coinFlow = false;
        vacham = false;
    }

    void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == this.StringName)
		{
            if (!vacham)
            {
                // vacham stops a second trigger contact in the same use from paying twice;
                // OnDisable clears it.
                vacham = true;
                control.addcoin(coinTxt);
                RePool();
            }	
		}
	}
	float alpha = 255f;

}
