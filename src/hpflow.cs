using UnityEngine;

/// <summary>
/// Puts obj at this object's position every frame; obj must be set.
/// </summary>
public class hpflow : MonoBehaviour
{
    public GameObject obj;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        obj.transform.position = transform.position;
    }
}
