/*
 * Counts xxx down by one each second, starting at once, playing a sound and showing the new value
 * in txt at each step. When boolx is set and the count reaches 0, it hides
 * Controll_game.instance.objClose[0] and calls bestScore(0).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class timerunx : MonoBehaviour
{
    public Text txt;

    public int xxx;
    public bool boolx;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(tick(0));
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator tick(int seconds)
    {

        yield return new WaitForSeconds(seconds);


        if (xxx > 0)
        {
            xxx--;
            controll_sound.Play2D(EffectName.dongho, 0);
            txt.text = xxx.ToString();
            if (boolx)
            {

                if (xxx <= 0)
                {
                    Controll_game.instance.objClose[0].SetActive(false);
                    Controll_game.instance.bestScore(0);

                }
            }


        }

        if (xxx > 0)
        {
            // The next tick is scheduled only while the count is positive; xxx = 3 shows 2, 1 and
            // 0 at 0, 1 and 2 s, and 0 at start does nothing.
            StartCoroutine(tick(1));
        }



    }
}
