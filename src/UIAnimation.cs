/*
 * Plays one procedural UI animation, chosen by type, each time the object is enabled. OnEnable
 * starts the matching coroutine, which drives scale, rotation, position or alpha step by step.
 * Each coroutine paces itself with end-of-frame, fixed-update or timed waits. The tuning fields
 * change meaning by mode: valueScale is a scale offset, a tilt range in Stamp and a minimum alpha
 * in FadeInOut, and speedMove is a rate or, in Rotate, degrees per frame. isLoop makes most modes
 * repeat, and Fade applies alpha across a whole hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class UIAnimation : MonoBehaviour
{
    public float valueScale = 0.2f, valueVibrate = 2, speedMove = 20, timeAlive = 2;
    public UIAnim type;
    /// <summary>
    /// Captured once in Start; the looping move-and-fade modes return here between passes.
    /// </summary>
    Vector3 originPosition;
    public Vector3 posTarget;
    public bool isLoop;

    void Start()
    {
        originPosition = transform.position;
    }
    /// <summary>
    /// Unity stops a deactivated object's coroutines, so each re-enable starts the chosen animation
    /// afresh from the current transform.
    /// </summary>
    private void OnEnable()
    {
        if (type == UIAnim.scale)
        {
            StartCoroutine(ScaleObject());
        }
        else if (type == UIAnim.vibrate)
        {
            StartCoroutine(VibrateObject());
        }
        else if (type == UIAnim.scale_vibrate)
        {
            StartCoroutine(ScaleVibrateObject());
        }
        else if (type == UIAnim.stamp)
        {
            StartCoroutine(Stamp());
        }
        else if (type == UIAnim.move_and_fade_out)
        {
            StartCoroutine(MoveAndFadeOut());
        }
        else if (type == UIAnim.move_and_fade_out_same_time)
        {
            StartCoroutine(MoveAndFadeOutSameTime());
        }
        else if (type == UIAnim.move_and_fade_in_same_time)
        {
            StartCoroutine(MoveAndFadeInSameTime());
        }
        else if (type == UIAnim.fade_out)
        {
            StartCoroutine(FadeOut());
        }
        else if (type == UIAnim.fade_in)
        {
            StartCoroutine(FadeIn());
        }
        else if (type == UIAnim.fade_in_out)
        {
            StartCoroutine(FadeInOut());
        }
        else if (type == UIAnim.scaleFrom)
        {
            StartCoroutine(ScaleObjectFrom());
        }
        else if (type == UIAnim.scaleFrom2)
        {
            StartCoroutine(ScaleObjectFrom2());
        }
        else if (type == UIAnim.move_to_local)
        {
            StartCoroutine(MoveToLocal());
        }
        else if (type == UIAnim.rotate)
        {
            StartCoroutine(Rotate());
        }
        else if (type == UIAnim.move_to_local_zero)
        {
            StartCoroutine(MoveToLocalZero());
        }
    }

    /// <summary>
    /// Swings uniform scale forever, ignoring isLoop. v is the offset added so far: it climbs to
    /// +valueScale, falls to −valueScale, then climbs again. With the defaults each second adds
    /// (0.2 / 2)·20 = 2, so one rise takes 0.1 s.
    /// </summary>
    IEnumerator ScaleObject()
    {
        float v = 0;
        int dir = 1;
        while (true)
        {

            float val = (valueScale / timeAlive) * Time.deltaTime * speedMove;
            transform.localScale += Vector3.one * dir * val;
            yield return new WaitForEndOfFrame();
            v += val * dir;
            if (dir == 1 && v >= valueScale)
            {
                dir = -1;
            }
            else if (dir == -1)
            {
                // In the falling phase valueScale * dir is −valueScale, the lower bound of the
                // swing.
                if (v <= valueScale * dir)
                {
                    dir = 1;
                }
            }
        }
    }

    /// <summary>
    /// Snaps to uniform scale valueScale, grows back toward the recorded x scale, then restores
    /// that exact scale. Example: x scale 1 and valueScale 0.2 give diff 0.8, and each 0.02 s fixed
    /// step adds 0.8 / 2 · 0.02 · 3 = 0.024, so about 34 steps.
    /// </summary>
    IEnumerator ScaleObjectFrom()
    {
        do
        {

            // The pass ends by restoring this value, so looped passes repeat the same pop.
            float xSc = transform.localScale.x;
            transform.localScale = Vector3.one * valueScale;
            float diff = xSc - valueScale;
            float v = 0;
            float dir = diff >= 0 ? 1 : -1;

            bool running = true;

            while (running)
            {
                float val = (diff / timeAlive) * Time.fixedDeltaTime;
                transform.localScale += Vector3.one * dir * val * 3;
                yield return new WaitForFixedUpdate();
                v += val * dir * 3;
                if (dir == 1 && v >= diff)
                {
                    dir = -1;
                    running = false;
                }
                else if (dir == -1 && v <= diff * dir)
                {
                    dir = 1;
                    running = false;
                }
            }

            transform.localScale = Vector3.one * xSc;
        } while (isLoop);
    }
    /// <summary>
    /// Per-frame variant of ScaleObjectFrom that aims 0.05 past the original, holds for 0.04 s,
    /// then snaps back; with x scale 1 and valueScale 0.2 it reaches about 1.05 before settling at
    /// 1.
    /// </summary>
    IEnumerator ScaleObjectFrom2()
    {
        do
        {

            float xSc = transform.localScale.x;
            transform.localScale = Vector3.one * valueScale;
            float diff = xSc - valueScale + 0.05f;
            float v = 0;
            float dir = diff >= 0 ? 1 : -1;

            bool running = true;

            while (running)
            {
                float val = (diff / timeAlive) * Time.deltaTime;
                transform.localScale += Vector3.one * dir * val * 3;
                yield return new WaitForEndOfFrame();
                v += val * dir * 3;
                if (dir == 1 && v >= diff)
                {
                    dir = -1;
                    running = false;
                }
                else if (dir == -1 && v <= diff * dir)
                {
                    dir = 1;
                    running = false;
                }
            }
            yield return new WaitForSeconds(0.04f);
            transform.localScale = Vector3.one * xSc;
        } while (isLoop);
    }

    /// <summary>
    /// Sets a random z angle within ±valueVibrate degrees 40 times a second for timeAlive seconds,
    /// so 80 steps at 2 s; the last random angle stays when a pass ends.
    /// </summary>
    IEnumerator VibrateObject()
    {
        do
        {

            for (float t = 40, l = timeAlive; l > 0; l -= 1 / t)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-valueVibrate, valueVibrate)));
                yield return new WaitForSeconds(1 / t);
            }
        } while (isLoop);
    }

    /// <summary>
    /// Endless scale swing like ScaleObject, but stepped on fixed updates without speedMove, with
    /// each step also tilting to a random angle within ±5·valueVibrate degrees.
    /// </summary>
    IEnumerator ScaleVibrateObject()
    {
        float v = 0;
        int dir = 1;
        while (true)
        {
            float val = (valueScale / timeAlive) * Time.fixedDeltaTime;
            transform.localScale += Vector3.one * dir * val;
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-valueVibrate * 5, valueVibrate * 5)));
            yield return new WaitForFixedUpdate();
            v += val * dir;
            if (dir == 1 && v >= valueScale)
            {
                dir = -1;
            }
            else if (dir == -1)
            {
                if (v <= valueScale * dir)
                {
                    dir = 1;
                }
            }
        }
    }

    /// <summary>
    /// Pops scale up by valueScale and shrinks it back at 10 units per second. It then restores the
    /// exact scale, jitters z within ±2·valueScale degrees ten times 0.01 s apart, levels the
    /// rotation and waits 2 s. With valueScale 0.2 the shrink takes about 0.02 s.
    /// </summary>
    IEnumerator Stamp()
    {
        do
        {
            Vector3 localS = transform.localScale;
            transform.localScale += Vector3.one * valueScale;
            // t counts down by the amount removed from the scale, so the loop ends once about
            // valueScale has been taken off.
            for (float t = valueScale; t > 0; t -= Time.deltaTime * 10)
            {
                transform.localScale -= Vector3.one * Time.deltaTime * 10;
                yield return new WaitForEndOfFrame();
            }
            transform.localScale = localS;
            for (int i = 0; i < 10; i++)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-valueScale * 2, valueScale * 2)));
                yield return new WaitForSeconds(0.01f);
            }
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            yield return new WaitForSeconds(2);
        } while (isLoop);
    }

    /// <summary>
    /// Glides to posTarget until within 0.1 units, snaps there, then fades with alpha falling 2 per
    /// second, about 0.5 s. Without isLoop the object deactivates; with it, after 1 s, alpha
    /// returns to full and position to originPosition.
    /// </summary>
    IEnumerator MoveAndFadeOut()
    {
        do
        {
            float t = timeAlive;

            Vector3 velocity = Vector3.zero;
            float dis = Vector3.Distance(transform.position, posTarget);
            while (dis > 0.1f)
            {
                // velocity is SmoothDamp's running state and must persist between iterations; the
                // smooth time is a quarter of timeAlive.
                transform.position = Vector3.SmoothDamp(transform.position, posTarget, ref velocity, timeAlive / 4);
                dis = Vector3.Distance(transform.position, posTarget);

                yield return new WaitForEndOfFrame();
                t -= Time.deltaTime;
            }
            transform.position = posTarget;
            for (float i = 1; i > 0; i -= Time.deltaTime * 2)
            {
                Fade(transform, i);
                yield return new WaitForEndOfFrame();
            }
            if (!isLoop)
            {
                gameObject.SetActive(false);
            }
            else
            {
                yield return new WaitForSeconds(1f);
                Fade(transform, 1);
                transform.position = originPosition;
            }

        } while (isLoop);

    }

    /// <summary>
    /// Moves and fades for exactly timeAlive seconds of fixed steps, with alpha falling linearly
    /// toward 0, whether or not posTarget was reached; the position is then snapped.
    /// </summary>
    IEnumerator MoveAndFadeOutSameTime()
    {
        do
        {
            float t = timeAlive;
            Vector3 velocity = Vector3.zero;
            float dis = Vector3.Distance(transform.position, posTarget);
            float i = 1;
            while (t > 0)
            {
                transform.position = Vector3.SmoothDamp(transform.position, posTarget, ref velocity, timeAlive / 4);
                dis = Vector3.Distance(transform.position, posTarget);
                Fade(transform, i);
                yield return new WaitForFixedUpdate();
                t -= Time.fixedDeltaTime;
                i -= Time.fixedDeltaTime / timeAlive;
            }
            transform.position = posTarget;
            if (!isLoop)
            {
                gameObject.SetActive(false);
            }
            else
            {
                yield return new WaitForSeconds(1f);
                Fade(transform, 1);
                transform.position = originPosition;
            }
        } while (isLoop);

    }

    /// <summary>
    /// Same timing with alpha rising from 0; when looping, alpha is not restored, because the next
    /// pass sets it back to 0 first.
    /// </summary>
    IEnumerator MoveAndFadeInSameTime()
    {
        do
        {
            float t = timeAlive;
            Vector3 velocity = Vector3.zero;
            float dis = Vector3.Distance(transform.position, posTarget);
            float i = 0;
            Fade(transform, i);
            while (t > 0)
            {
                transform.position = Vector3.SmoothDamp(transform.position, posTarget, ref velocity, timeAlive / 4);
                dis = Vector3.Distance(transform.position, posTarget);
                Fade(transform, i);
                yield return new WaitForFixedUpdate();
                t -= Time.fixedDeltaTime;
                i += Time.fixedDeltaTime / timeAlive;
            }
            transform.position = posTarget;
            if (!isLoop)
            {
                gameObject.SetActive(true);
            }
            else
            {
                yield return new WaitForSeconds(1f);
                transform.position = originPosition;
            }
        } while (isLoop);

    }

    IEnumerator FadeIn()
    {
        do
        {
            float i = 0;
            while (i < 1)
            {
                i += Time.fixedDeltaTime / timeAlive;
                Fade(transform, i);
                yield return new WaitForFixedUpdate();
            }
        } while (isLoop);

    }

    IEnumerator FadeOut()
    {
        do
        {
            float i = 1;
            // A step of fixedDeltaTime / timeAlive makes the fade last timeAlive seconds: 100
            // steps at 2 s with a 0.02 s fixed step.
            while (i > 0)
            {
                i -= Time.fixedDeltaTime / timeAlive;
                Fade(transform, i);
                yield return new WaitForFixedUpdate();
            }
        } while (isLoop);

    }

    /// <summary>
    /// Dips alpha from 1 to valueScale and back, with a full 0–1 range taking timeAlive / 2; with
    /// the defaults the drop to 0.2 takes 0.8 s and the rise the same.
    /// </summary>
    IEnumerator FadeInOut()
    {
        do
        {
            float i = 1;
            while (i > valueScale)
            {
                i -= Time.fixedDeltaTime / (timeAlive / 2);
                Fade(transform, i);
                yield return new WaitForFixedUpdate();
            }
            while (i < 1)
            {
                i += Time.fixedDeltaTime / (timeAlive / 2);
                Fade(transform, i);
                yield return new WaitForFixedUpdate();
            }
        } while (isLoop);

    }

    /// <summary>
    /// After a 0.01 s wait the current local position becomes the resting place. The object jumps
    /// to posTarget, read as a local position, and slides back at speedMove units per second, once,
    /// ignoring isLoop.
    /// </summary>
    IEnumerator MoveToLocal()
    {
        yield return new WaitForSeconds(0.01f);
        Vector3 localPos = transform.localPosition;
        transform.localPosition = posTarget;
        // Exact equality ends the loop because MoveTowards returns the destination itself once it
        // is within one step.
        while (transform.localPosition != localPos)
        {

            transform.localPosition = Vector3.MoveTowards(transform.localPosition, localPos, Time.deltaTime * speedMove);
            yield return new WaitForEndOfFrame();
        }

    }
    IEnumerator MoveToLocalZero()
    {
        // posTarget is overwritten with the starting local position; each pass moves from there
        // to local zero.
        posTarget = transform.localPosition;
        do
        {
            Vector3 localPos = Vector3.zero;
            transform.localPosition = posTarget;
            while (transform.localPosition != localPos)
            {

                transform.localPosition = Vector3.MoveTowards(transform.localPosition, localPos, Time.deltaTime * speedMove);
                yield return new WaitForEndOfFrame();
            }

        } while (isLoop);
        // With isLoop set the passes repeat until the object is disabled, so this line is not
        // reached.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns by speedMove degrees about z every frame, so the rate depends on frame rate; if isLoop
    /// is false when enabled, nothing happens.
    /// </summary>
    IEnumerator Rotate()
    {
        while (isLoop)
        {
            transform.Rotate(new Vector3(0, 0, speedMove));
            yield return new WaitForEndOfFrame();
        }
    }


    /// <summary>
    /// Sets every Image and Text on t and, recursively, on all its descendants to white with alpha
    /// val, replacing any tint they had.
    /// </summary>
    void Fade(Transform t, float val)
    {
        if (t.GetComponent<Image>() != null)
        {
            t.GetComponent<Image>().color = new Color(1, 1, 1, val);
        }

        if (t.GetComponent<Text>() != null)
        {
            t.GetComponent<Text>().color = new Color(1, 1, 1, val);
        }

        foreach (Transform child in t)
        {
            Fade(child, val);
        }

    }


}
