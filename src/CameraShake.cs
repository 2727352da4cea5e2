using UnityEngine;

/// <summary>
/// Jolts the camera it sits on for a moment and puts it back; Shake is called on every shot.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;
    public float duration = 0.1f;
    public float magnitude = 0.1f;
    float timeLeft;
    Vector3 offset;

    void Awake()
    {
        instance = this;
    }

    public void Shake()
    {
        timeLeft = duration;
    }

    void Update()
    {
        transform.position = transform.position - offset;
        offset = Vector3.zero;
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            offset = Random.insideUnitSphere * magnitude;
            offset.z = 0;
            transform.position = transform.position + offset;
        }
    }
}
