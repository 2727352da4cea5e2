/*
 * Half a second after start, moves the player object and every AI object onto fixed spawn points,
 * while a coroutine switches AI objects on one per second. Awake stores this component in a static
 * field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class controllHomeAI : MonoBehaviour
{
    public static controllHomeAI instance;
    public List<Transform> spawnPointsx = new List<Transform>();
    public Transform positionChar;
    public GameObject charPlay;
    public GameObject[] AIobj;
    private void Awake()
    {

        instance = this;

    }


    // Use this for initialization
    void Start()
    {
        Invoke("showvtr", 0.5f);
        StartCoroutine(showBots(1));
    }
    void showvtr()
    {
        charPlay.transform.position = positionChar.transform.position;

        for (int i = 0; i < AIobj.Length; i++)
        {
            // Even indices go to the first spawn point and odd ones to the second, so spawnPointsx
            // needs at least two entries.
            if(i%2==0)
            {
                AIobj[i].transform.position = spawnPointsx[0].transform.position;
            }else
            AIobj[i].transform.position = spawnPointsx[1].transform.position;
        }
    }
    int botIndex =0;
    IEnumerator showBots(int seconds)
    { 
        yield return new WaitForSeconds(seconds);
        if (botIndex < 4)
        {
            // Incrementing first means this coroutine never activates index 0; it activates
            // indices 1 through 4, so AIobj needs at least five entries.
            botIndex++;
            AIobj[botIndex].SetActive(true);
            // Each pass schedules the next one second later until botIndex reaches 4.
            StartCoroutine(showBots(1));
        }
    }
    // Update is called once per frame
    void Update()
    {

    }



}
