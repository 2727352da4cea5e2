/*
 * Floating text that rises 2 units with SmoothDamp while it fades out, then calls RePool. Init
 * starts a run only when no fade is in progress, so calls made during a fade are ignored.
 */
using UnityEngine;

public class Scrpit_TextHp : CanPoolObject {

	public TextMesh txtMesh;
	float alpha = 255f;
	public Transform target;
    public float smoothTime = 0.2f;

    private Vector3 velocity = Vector3.zero;

    public Vector3 targetPosition;
    bool fading;
	// Use this for initialization
	void Start () {
		txtMesh = GetComponent<TextMesh>();

		gameObject.GetComponent<MeshRenderer>().sortingLayerName = "text";
	}
	
	// Update is called once per frame
	void Update () {
		if (fading)
		{
         transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);	
         alphatext();
        }
	}

	void alphatext()
    {
        // Alpha drops by 10 out of 255 each frame, so the fade takes 26 frames: after 25 steps
        // alpha is 5, and the next step makes it -5.
        alpha = alpha - 10;
        txtMesh.color = new Color(0.27450980392f, 0.95686274509f, 0.92941176470f, alpha/255);
        if (alpha <= 0)
        {
			fading = false;
			RePool();
        }
	}
    
    public void Init(Vector3 pos)
    {
        if (!fading)
        {
            fading = true;
            alpha = 255f;
            txtMesh.color = new Color(0.27450980392f, 0.95686274509f, 0.92941176470f, 1);
            transform.position = pos;
            targetPosition = pos + new Vector3(0, 2.0f); ;
        }
        
    }
}
