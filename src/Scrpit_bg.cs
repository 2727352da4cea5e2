/*
 * Moves each listed object to a random x on a fixed y, at start and on each P press.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scrpit_bg : MonoBehaviour
{
    void Start()
    {
        Rdposition();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Rdposition();
        }
    }
    void Rdposition()
    {

        for (int i = 0; i < listObj.Count; i++)
        {
           // Integer Random.Range excludes the max, giving a whole x from -9 to 31; z is kept.
           listObj[i].transform.position = new Vector3(Random.Range(-9, 32), -1.77f, listObj[i].transform.position.z);
        }
    }
    public List<GameObject> listObj = new List<GameObject>();
}
