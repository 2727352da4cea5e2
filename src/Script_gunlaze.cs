/*
 * Drives a sweeping laser, only in the scene named "main". A laser with id_laze 0 stays on with a
 * looping sound. One with id_laze 1 runs a timed cycle through three coroutines: offLZ hides the
 * beam, after timeDelay showSOS shows the warning, and two seconds later runSOS turns the beam
 * back on and schedules the next offLZ after timeOn. While boolLZ is false, the beam swings
 * between rotationMin and rotationMax. The flags checksound, checksosSound and soundLoop record
 * which sound should be playing, so that checkRunLZ can restart it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Script_gunlaze : MonoBehaviour
{
    // Start is called before the first frame update
    public int id_laze;
    public float rotationMax;
    public float rotationMin;


    public float timeOn;
    public float timeDelay;

    public GameObject sos, lineLZ;

    bool boolLZ;
    public float introtaxx;
    bool soundLoop;
    float introta;
    bool rotatingUp;
    void Start()
    {
        if (SceneManager.GetActiveScene().name != "main")
        {
            return;
        }
       
        // Registers this laser with the stickman controller.
        StickmanControl.instance.spawnPointsLZ = gameObject;

        if (id_laze == 0)
        {
           
            checksound = true;
            controll_sound.Play2DLoopItem(2, true);
            soundLoop = true;
        }
        else if (id_laze == 1)
        {
            // The cyclic laser starts lit and goes dark after one second.
            StartCoroutine(offLZ(1));
        }


    }

    // Update is called once per frame
    void Update()
    {
        // boolLZ is true while the beam is off, so the laser only swings while lit.
        if (!boolLZ)
        {
            Rotation();
        }
      
    }

    /// <summary>
    /// Moves introta by introtaxx each frame, down to rotationMin and then up to rotationMax. The
    /// speed is per frame, not per second. For example, with min -30, max 30 and step 1, starting
    /// at 0 it takes 30 frames down, then 60 up.
    /// </summary>
    void Rotation()
    {
        if (!rotatingUp)
        {

            if (introta > rotationMin)
            {

                {
                    introta -= introtaxx;
                    transform.eulerAngles = new Vector3(0, 0, introta);

                }

                if (introta <= rotationMin)
                {

                    rotatingUp = true;
                }
            }
        }
       

        if (rotatingUp)
        {

            introta += introtaxx;

            transform.eulerAngles = new Vector3(0, 0, introta);

            if (introta >= rotationMax)
            {


                rotatingUp = false;
            }


        }

    }

  
    IEnumerator showSOS(float seconds)
    {
      
        yield return new WaitForSeconds(seconds);
        // Starts the countdown to re-lighting before the flag check, so the cycle keeps being
        // scheduled even after the game is closed or won.
        StartCoroutine(runSOS(2));
        

        Debug.Log(Controll_game.saveclose+"  "+ Controll_game.savewin);
        if (!Controll_game.saveclose && !Controll_game.savewin)
        {
            sos.SetActive(true);


            // Marks the warning sound as the one checkRunLZ must replay.
            checksosSound = true;
            if (!StickmanControl.instance.boolplayDie)
            {

                controll_sound.Play2D(EffectName.canhbao, 0);
            }
        }
    }
    IEnumerator runSOS(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Schedules the next shutdown first. The beam stays lit for timeOn seconds after this
        // point.
        StartCoroutine(offLZ(timeOn));



        // Beam, rotation and sounds are restored only while the game is neither closed nor won.
        // Otherwise the beam stays dark while the timers keep cycling.
        if (!Controll_game.saveclose && !Controll_game.savewin) { 


        boolLZ = false;
        sos.SetActive(false);
        lineLZ.SetActive(true);
            checksosSound = false;
        checksound = true;
        if (!StickmanControl.instance.boolplayDie)
        {

            controll_sound.Pause2D(EffectName.canhbao, 0);
            controll_sound.Play2DLoopItem(2, true);

        }

        }
    }
    IEnumerator offLZ(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        lineLZ.SetActive(false);
        boolLZ = true;






        StartCoroutine(showSOS(timeDelay));


        // Clears the flag so checkRunLZ no longer restarts the beam's loop while it is dark.
        checksound = false;
        controll_sound.Play2DLoopItem(2, false);


    }

    bool checksound,checksosSound;
    /// <summary>
    /// Replays whichever sounds the flags say should be active: the beam loop (stopping the
    /// warning), the warning, or the always-on loop for id 0.
    /// </summary>
    public void checkRunLZ() {
        Debug.Log(checksound+"--đâsd11s");
        if (checksound) {

            controll_sound.Pause2D(EffectName.canhbao, 0);
            controll_sound.Play2DLoopItem(2, true);
            Debug.Log("đâsds");
        }
        if (checksosSound)
        {
            controll_sound.Play2D(EffectName.canhbao, 0);
            
        }
        if (soundLoop)
        {
            controll_sound.Play2DLoopItem(2, true);
        }
    }

}
