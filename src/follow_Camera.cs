/*
 * Orthographic camera that follows target along x, snaps its height to one of two levels, and
 * won't move closer than half a screen width to fixed left and right limits. Start works out the
 * half width from the aspect ratio and sets the limits. SetRange also moves the two diemlz markers
 * to the limits.
 */
using UnityEngine;

public class follow_Camera : MonoBehaviour
{

    public Transform target;

    
    public float cameraHalfWidth;

    Camera thisCam;

    Vector3 minX;
    Vector3 maxX;

    float targetX;
    float targetY;

    public GameObject[] diemlz;

    void Start()
    {
        thisCam = GetComponent<Camera>();
        // Example: orthographicSize 5 on a 1920×1080 screen gives 5 × 1.78 ≈ 8.9 units.
        cameraHalfWidth = thisCam.orthographicSize * ((float)Screen.width / Screen.height);
        SetRange(new Vector3(-11.3f, 0, 0), new Vector3(34, 0, 0));
        
    }

    void Update()
    {   
        if (target && transform.position.x != target.transform.position.x) {
            
            targetX = target.transform.position.x;
            // The height is not smoothed toward the target's y: below 3 the camera aims at 0,
            // otherwise at 3.5.
            if (target.transform.position.y < 3f) {
                targetY = 0f;
            }else {
                targetY = 3.5f;
            }
            var tim = Vector3.zero;
            Vector3 desiredPosition = Vector3.SmoothDamp(transform.position, new Vector3(targetX,targetY,transform.position.z), ref tim, 0.08f);
            var vel = targetX - transform.position.x;
            
                // The camera moves left only while at least half a screen from minX, and right
                // only while that far from maxX, measured along x.
                if ((Mathf.Abs(desiredPosition.x - minX.x)>= cameraHalfWidth) && vel < 0 || ((Mathf.Abs(maxX.x - desiredPosition.x)>=cameraHalfWidth) && vel > 0)) {
                    transform.position = desiredPosition;
                }
        }
    }

    public void SetRange(Vector3 miX, Vector3 maX) {
        minX = miX;
        maxX = maX;
        minX.z = transform.position.z;
        maxX.z = transform.position.z;

        // diemlz needs at least two entries; the markers are placed at z 0 because a Vector2 is
        // assigned.
        diemlz[0].transform.position = new Vector2(minX.x, minX.y);
        diemlz[1].transform.position = new Vector2(maxX.x, maxX.y);

    }
}
