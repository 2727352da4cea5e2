using UnityEngine;

public class Scrpit_TextHp : CanPoolObject {

	public TextMesh txtMesh;
	float abc = 255f;
	public Transform target;
    public float smoothTime = 0.2f;

    private Vector3 velocity = Vector3.zero;

    public Vector3 targetPosition;
    bool abcx;
	// Use this for initialization
	void Start () {
		txtMesh = GetComponent<TextMesh>();

		gameObject.GetComponent<MeshRenderer>().sortingLayerName = "text";
	}
	
	// Update is called once per frame
	void Update () {
		if (abcx)
		{
         transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);	
         alphatext();
        }
	}

	void alphatext()
    {
        abc = abc - 10;
        txtMesh.color = new Color(0.27450980392f, 0.95686274509f, 0.92941176470f, abc/255);
        if (abc <= 0)
        {
			abcx = false;
			RePool();
        }
	}
    
    public void Init(Vector3 pos)
    {
        if (!abcx)
        {
            abcx = true;
            abc = 255f;
            txtMesh.color = new Color(0.27450980392f, 0.95686274509f, 0.92941176470f, 1);
            transform.position = pos;
            targetPosition = pos + new Vector3(0, 2.0f); ;
        }
        
    }
}
