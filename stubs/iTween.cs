// Stand-in for the iTween plug-in: MoveFrom puts the object at a position and moves it back to where
// it was over the given time.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float time, elapsed;

    public static void MoveFrom(GameObject target, Vector3 position, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.to = target.transform.position;
        tween.from = position;
        tween.time = time;
        target.transform.position = position;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, time > 0 ? elapsed / time : 1);
        if (elapsed >= time) Destroy(this);
    }
}
