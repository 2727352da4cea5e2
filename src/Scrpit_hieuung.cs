/*
 * Plays simple UI effects on its GameObject. After a delay, showAfter can turn the attached Text
 * white (when xxx is set) and, unless chidx is set, slide the object in from newvector to where it
 * stands over timeIteen seconds. Upx runs that slide at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Scrpit_hieuung : MonoBehaviour
{
    // Start is called before the first frame update
    public float speedAnim;
    public string NameAnim;
    public hieuung stile;
    public Vector3 newvector;
    public float timeIteen;
    public bool xxx;
    public bool chidx;
    void Start()
    {

    }
    IEnumerator whiteAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Needs a Text component on the same object.
        GetComponent<Text>().color = new Color(1, 1, 1, 1);


    }
    IEnumerator showAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        if (xxx)
        {
            GetComponent<Text>().color = new Color(1, 1, 1, 1);

        }

        if (!chidx)
        {
            iTween.MoveFrom(gameObject, newvector, timeIteen);
        }



    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public  void Upx() {
        iTween.MoveFrom(gameObject, newvector, timeIteen);

    }
}
