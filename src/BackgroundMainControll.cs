/*
 * Cycles an Image's color through a serialized color list, stepping once per second from Start via
 * InvokeRepeating and also whenever the 1 key is pressed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundMainControll : MonoBehaviour
{
    [SerializeField] Color[] listColor;
    [SerializeField] Image ObjColor;
    int index;

    void Start()
    {
        InvokeRepeating("resetColor", 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            resetColor();
        }
    }
    public void resetColor()
    {
        // Index runs 1, 2, 3, 4, 5 and then wraps to 0, so listColor needs at least six entries.
        if (index <= 5)
        {
            index++;
            if (index == 6)
            {
                index = 0;
            }
        }
        ObjColor.color = listColor[index];
    }
    IEnumerator LZObject(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
    }
}
