/*
 * Moves this object toward a target, walking on level stretches and jumping ballistically between
 * waypoints at different heights. Each Update measures the gap to the target. Beyond distanceStop
 * the follower either walks straight at the target or, when a path list exists, steers to its
 * first waypoint and removes that waypoint on arrival. A new list is taken from AIPath.GetListPos
 * only when the height gap exceeds one unit, no jump is running and the target's StickmanControl
 * reports isOnGround.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathFollower : MonoBehaviour
{
    public Transform target;
    public LayerMask groundLayer;
    private float distanceCheck = 2.5f;
    private float distanceStop = 2;
    private float speedMove = 2.5f;
    private int dir = 1;
    private Vector3 _velocity = Vector3.zero;
    public Vector3 _gravity = 9.8f * Vector3.down;
    public List<Vector3> lstPosFollow = new List<Vector3>();
    public bool isJumping;
    StickmanControl targetPlayer;
    // Start is called before the first frame update
    void Start()
    {
        // targetPlayer is read every Update for isOnGround, so target must carry a
        // StickmanControl.
        targetPlayer = target.GetComponent<StickmanControl>();
    }

    private void Update()
    {
        // Within distanceStop the follower stands still and any pending path and jump are dropped.
        float distance = Vector3.Distance(transform.position, target.transform.position);
        dir = target.transform.position.x >= transform.position.x ? 1 : -1;
        if (distance > distanceStop)
        {
           
            float distanceY = (target.transform.position.y - transform.position.y);
            if (Mathf.Abs(distanceY) > 1 && !isJumping && targetPlayer.isOnGround)
            {
                // The list is replaced wholesale, so while these conditions hold it is rebuilt
                // every frame and any partly walked list is discarded.
                lstPosFollow = AIPath.GetListPos(target.transform, transform);
            }

            if (lstPosFollow.Count > 0)
            {
                dir = lstPosFollow[0].x >= transform.position.x ? 1 : -1;
                if (!isJumping)
                {
                    _velocity = Vector3.right * dir;
                   
                }
                // Arrival uses a 2D distance, so z is ignored; within one unit the follower snaps
                // onto the waypoint and stops before deciding how to reach the next one.
                if (Vector2.Distance(transform.position, lstPosFollow[0]) <= 1)
                {
                     transform.position = lstPosFollow[0];
                    _velocity = Vector3.zero * dir;
                    lstPosFollow.RemoveAt(0);
                    isJumping = false;
                    Debug.Log(2);
                    if (lstPosFollow.Count > 0)
                    {
                        // A height step of 0.9 or more to the next waypoint starts a jump timed to
                        // land there in 0.75 s; a smaller step is walked.
                        if (Mathf.Abs(lstPosFollow[0].y - transform.position.y) >= 0.9f)
                        {
                            if (!isJumping)
                            {
                                Debug.Log(1);
                                SetVelocityToJump(lstPosFollow[0], 0.75f);
                                isJumping = true;
                            }
                        }
                        else
                        {
                            isJumping = false;
                            _velocity = Vector3.right * dir;
                        }
                    }
                    else if (lstPosFollow.Count == 0)
                    {
                        isJumping = false;
                    }
                }

            }
            else
            {
                _velocity = Vector3.right * dir;
            }

            if (isJumping)
            {
                // Gravity is integrated only while jumping, so walking stays level.
                _velocity += Time.deltaTime * _gravity;
            }

            // Walking is scaled by speedMove; a jump keeps the velocity SetVelocityToJump solved for
            // its timeToJump under _gravity.
            transform.position += Time.deltaTime * _velocity * (isJumping ? 1 : speedMove);
        }
        else
        {
            lstPosFollow.Clear();
            isJumping = false;
        }
    }

    /// <summary>
    /// Solves d = v·t + ½·g·t² for v with a fixed 9.8 gravity and returns it without touching
    /// _velocity. Example: d = (2, 1) and t = 0.75 give ½·0.5625·(−9.8) = −2.756, so v = (2, 3.756)
    /// / 0.75 ≈ (2.67, 5.01).
    /// </summary>
    public Vector2 SetVelocityToJump(GameObject goToJumpTo, float timeToJump)
    {
        Vector3 gravity = 9.8f * Vector3.down;

        Vector3 distance = goToJumpTo.transform.position - transform.position;

        Vector3 velocity = (distance - Mathf.Pow(timeToJump, 2) * 0.5f * gravity) / timeToJump;

        return new Vector2(velocity.x, velocity.y);
    }

    /// <summary>
    /// This Sets _velocity while performing a jump to the location you pass into it.
    /// It jumps to the position that is passed into it in timeToJump seconds.
    /// </summary>
    public void SetVelocityToJump(Vector3 goToJumpTo, float timeToJump)
    {
        Vector3 distance = goToJumpTo - transform.position;

        // Same solution as the GameObject overload, but with the editable _gravity field and
        // stored in _velocity, so Update's integration brings the object to goToJumpTo after
        // timeToJump.
        _velocity = (distance - Mathf.Pow(timeToJump, 2) * 0.5f * _gravity) / timeToJump;
    }

    public void SetVelocityNomal()
    {
        _velocity = Vector3.right * speedMove;
    }

}
