/*
 * Shows a score in this object's Text by revealing it one character at a time, each position first
 * flickering through five random digits. runtxt starts the coroutine, and runText clears the text
 * and builds it left to right on top of the saved prefix.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class uiNumRun : MonoBehaviour
{
    string[] listchar = new string[10] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void runtxt(int Score)
    {
        StartCoroutine(runText(Score.ToString()));
    }

    IEnumerator runText(string text)
    {
        GetComponent<Text>().text = null;
        char[] arr = text.ToCharArray();
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i].ToString() != null && arr[i].ToString() != "")
            {
                string oldText = GetComponent<Text>().text;
                for (int j = 0; j < 5; j++)
                {
                    int diem = Random.Range(0, listchar.Length);

                    char finalx = char.ToUpper(char.Parse(listchar[diem]));
                    GetComponent<Text>().text = oldText + finalx.ToString();
                    // A 0.0008 s wait is shorter than a frame, so each flicker lasts about one
                    // frame; a score of 42 shows five random digits, then "4", five more after it,
                    // then "42".
                    yield return new WaitForSeconds(0.0008f);
                }

                char final = char.ToUpper(arr[i]);

                GetComponent<Text>().text = oldText + final.ToString();
            }
            else
            {
                GetComponent<Text>().text = GetComponent<Text>().text + " ";
            }
            yield return new WaitForSeconds(0.001f);

        }

    }
}
