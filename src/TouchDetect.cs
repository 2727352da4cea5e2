/*
 * Tracks one touch that begins away from any collider on outLayer and exposes its world position
 * through the static GetPos. Update scans every touch: a touch beginning on empty space claims
 * index by its fingerId, later phases of that finger refresh newTouch, and ending it releases the
 * claim. posMouse is then recomputed from newTouch on each frame that any finger is down.
 */
using UnityEngine;

public class TouchDetect : MonoBehaviour
{
    private static TouchDetect instance;
    public LayerMask outLayer;
    private Vector3 posMouse;
    Touch newTouch;
    private int index = -1;
    // Start is called before the first frame update
    void Start()
    {
        // GetPos reads whichever instance ran Start last; before any Start the static is null and
        // GetPos throws.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    Vector3 posWorld = Camera.main.ScreenToWorldPoint(Input.touches[i].position);
                    // A zero-direction ray of length 0.1 serves as a point test for an outLayer
                    // collider under the touch.
                    RaycastHit2D hit = Physics2D.Raycast(posWorld, Vector3.zero, 0.1f, outLayer);
                    if (hit.collider == null)
                    {
                        Debug.Log(1111);
                        posMouse = posWorld;
                        index = Input.touches[i].fingerId;

                    }
                }

                if (Input.touches[i].phase == TouchPhase.Ended)
                {
                    // index holds the tracked finger's fingerId (-1: none), which ends here.
                    if (Input.touches[i].fingerId == index)
                    {
                        index = -1;
                        Vector3 posWorld = Camera.main.ScreenToWorldPoint(Input.touches[i].position);
                        RaycastHit2D hit2 = Physics2D.Raycast(posWorld, Vector3.zero, 0.1f, outLayer);
                        if (hit2.collider == null)
                        {
                            Debug.Log(222);
                            newTouch = Input.touches[i];
                            // Returning skips the recompute below, so on the release frame
                            // posMouse keeps its value from the previous frame.
                            return;
                        }
                    }
                }
                else
                {
                    // Only the finger that began outside outLayer is followed.
                    if (Input.touches[i].fingerId == index)
                    {
                        newTouch = Input.touches[i];
                    }
                }
            }
            // newTouch keeps the last tracked touch, so while only untracked fingers are down
            // posMouse stays at that touch's position.
            posMouse = Camera.main.ScreenToWorldPoint(newTouch.position);

        }
    }

    public static Vector3 GetPos() {
        return instance.posMouse;
    }
    
}
