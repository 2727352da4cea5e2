using UnityEngine;

/// <summary>
/// Tracks the world position of a touch that began outside outLayer colliders, exposed through
/// GetPos.
/// </summary>
public class TouchDetect : MonoBehaviour
{
    private static TouchDetect instance;
    public LayerMask outLayer;
    private Vector3 posMouse;
    Touch newTouch;
    private int index;
    // Start is called before the first frame update
    void Start()
    {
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
                    Vector3 posWolrd2 = Camera.main.ScreenToWorldPoint(Input.touches[i].position);
                    // A zero-direction, short ray acts as a point test: a hit means the touch
                    // started on an excluded object and is ignored.
                    RaycastHit2D hit = Physics2D.Raycast(posWolrd2, Vector3.zero, 0.1f, outLayer);
                    if (hit.collider == null)
                    {
                        Debug.Log(1111);
                        posMouse = posWolrd2;
                        index = Input.touches[i].fingerId;

                    }
                }

                if (Input.touches[i].phase == TouchPhase.Ended)
                {
                    // index holds a fingerId but is used here as a position in Input.touches, so
                    // the two only match while fingers keep their order.
                    if (index - 1 >= 0)
                    {
                        Vector3 posWolrd22 = Camera.main.ScreenToWorldPoint(Input.touches[index - 1].position);
                        RaycastHit2D hit2 = Physics2D.Raycast(posWolrd22, Vector3.zero, 0.1f, outLayer);
                        if (hit2.collider == null)
                        {
                            Debug.Log(222);
                            newTouch = Input.touches[index - 1];
                            return;
                        }
                    }
                }
                else
                {
                    // An index past the current touch count falls back to 0.
                    if (index <= Input.touches.Length - 1)
                    {
                        newTouch = Input.touches[index];
                    }
                    else
                    {
                        index = 0;
                    }
                }
            }
            // Runs every frame while touching, so posMouse follows newTouch even after the
            // branches above leave it unchanged.
            posMouse = Camera.main.ScreenToWorldPoint(newTouch.position);

        }
    }

    /// <summary>
    /// Requires an instance to have run Start; the last started instance wins.
    /// </summary>
    public static Vector3 GetPos() {
        return instance.posMouse;
    }
    
}
