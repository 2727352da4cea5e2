/*
 * Drives a 2D enemy that chases the `target` Transform each frame by casting Physics2D probes
 * against the `ground` and `boder` layers, then setting Rigidbody2D velocity or applying jump
 * impulses. `Start` picks a jump strength and a look-ahead distance from the `idAI` and `intmap`
 * pair, so `map` must be called before `Start` runs for the per-map values to apply. `Update`
 * first refreshes `onGround` and ends a finished jump, then stops or attacks when close. Otherwise
 * it chooses up, down or sideways mode from the target's relative height and runs, turns or jumps
 * based on helpers such as `CheckHole`, `CheckBoxAhead`, `GetJumpDirect` and `CannotMove`. Three
 * separate headings, one per mode, persist between frames and are re-aimed at the target on
 * landing and on entering a mode.
 */
using System;
using UnityEngine;

public class MoveAIHome : MonoBehaviour
{
    private Controll_game controll;
    /// <summary>
    /// Reach of the downward rays in `CheckHole` and `GetJumpForceY`. A spot with no `ground`
    /// collider within 1 unit below it counts as a hole.
    /// </summary>
    private float holdDistance = 1;
    /// <summary>
    /// `distanceCheckHole` is how far ahead of the feet the hole probe starts. `distanceCheckUper`
    /// is both the length of the upward rays in `CheckBoxUpHead` and `GetBoxHeight` and their
    /// forward offset.
    /// </summary>
    private float distanceCheckHole = 0.4f, distanceCheckUper = 1;
    /// <summary>
    /// Heading (+1 or -1) used while in up mode. It is a float, so `GetJumpForceY` receives it
    /// through an int cast.
    /// </summary>
    private float dirForUp = 1;
    /// <summary>
    /// Heading (+1 or -1) used while in down mode. It is kept apart from `dirForUp` and `dir` so
    /// that switching modes does not lose each mode's last choice.
    /// </summary>
    private int dirForDown = 1;
    [UnityEngine.SerializeField]
    private SkeletonAnimationController SpineChar;
    /// <summary>
    /// `target` is the chased Transform. All direction choices, the stop test and the attack test
    /// compare its position with this object's position.
    /// </summary>
    public Transform target, targetJump;
    private int dir;
    /// <summary>
    /// `speedx` is the horizontal run speed applied as velocity. `Start` adds a random offset to
    /// the inspector value.
    /// </summary>
    public float speed, speedx;
    /// <summary>
    /// `onGround` is rewritten by `IsOnGround` every active frame. `jumping` is set when an impulse
    /// is applied and cleared only after landing away from the take-off point.
    /// </summary>
    public bool onGround, jumping;
    /// <summary>
    /// Mode chosen on the previous frame. `Update` compares it with the fresh `CheckDirectTarget`
    /// result to detect when a mode is entered.
    /// </summary>
    public MoveDirect direct;
    [SerializeField]
    Bot bot;
    int index;
    public Vector3 velocity;
    public GameObject tagetray;
    Rigidbody2D rigid;
    /// <summary>
    /// `ground` is the layer mask for floors, boxes and walls used by every probe. `boder` is only
    /// read by `CannotMove` to force a turn.
    /// </summary>
    public LayerMask ground, boder;
    /// <summary>
    /// `jumpDistance` is how far ahead `CheckBoxAhead` and `GetJumpDirect` probe for an obstacle.
    /// `forceJump` is the base impulse magnitude for every jump. Both are set once in `Start`.
    /// </summary>
    float jumpDistance, forceJump;
    /// <summary>
    /// Selects the jump table in `Start` (0 or 1). When it is 1, together with `checkMove`,
    /// `Update` skips all movement.
    /// </summary>
    public int idAI;
    public bool checkMove;
    int intmap;
    [SerializeField] UnityEngine.CircleCollider2D circleHead;
    public GameObject[] effectRunjump;
    GameObject effjump;
    bool die;
    Vector3 posJumpto;
    /// <summary>
    /// Position at the moment of the last jump impulse. `Update` requires at least 0.5 units of
    /// travel from here before it treats ground contact as a landing.
    /// </summary>
    Vector3 posStartJump;
    bool SPUPER;
    /// <summary>
    /// Inputs to `calculatorVelocity`: an extra apex height and a downward acceleration.
    /// </summary>
    float bulletVy;
    float bulletDownVelocity;


	// Use this for initialization
	void Start () {

        // `Random.Range` with float bounds includes both ends. An inspector speed of 2 ends up
        // anywhere from 1.5 to 3, so several bots spawned together run at different speeds.
        speedx += UnityEngine.Random.Range(-0.5f,1f);
        controll = Controll_game.instance;
        rigid = GetComponent<Rigidbody2D>();

        // The initial sideways heading points at the target. An equal x gives -1. The up heading
        // starts the same way.
        dir = target.position.x - transform.position.x > 0 ? 1 : -1;
        dirForUp = dir;

        // Only `idAI` 0 and 1 are handled. Any other value leaves `forceJump` and `jumpDistance`
        // at their default of 0.
        if (idAI == 0)
        {
            // Maps not in this list share the default pair. For example, `intmap` 5 gets
            // `forceJump` 7.1 and `jumpDistance` 1.8. Every listed map has its own branch below,
            // so each `intmap` value ends with both fields assigned.
            if (intmap != 10 && intmap != 11 && intmap != 12 && intmap != 19 &&
                intmap != 27 && intmap != 29 && intmap != 34 && intmap != 43 && intmap != 46 &&
                intmap != 50 && intmap != 52 && intmap != 53 && intmap != 57 && intmap != 58 && intmap != 59)
            {
                forceJump = 7.1f;
                jumpDistance = 1.8f;
            }
            else
            {
                if (intmap == 10)
                {
                    forceJump = 7;
                    jumpDistance = 1.2f;
                }
                else
                {
                    if (intmap == 11)
                    {
                        forceJump = 5.5f;
                        jumpDistance = 1;
                    }
                    else
                    {
                        if (intmap == 12)
                        {
                            forceJump = 7.1f;
                            jumpDistance = 1.5f;
                        }
                        else
                        {
                            if (intmap == 19)
                            {
                                forceJump = 7.5f;
                                jumpDistance = 0.8f;
                            }
                            else
                            {
                                if (intmap == 27)
                                {
                                    forceJump = 7.3f;
                                    jumpDistance = 2f;
                                }
                                else
                                {
                                    if (intmap == 29)
                                    {
                                        forceJump = 7.5f;
                                        jumpDistance = 2;
                                    }
                                    else
                                    {
                                        if (intmap == 34)
                                        {
                                            forceJump = 7.5f;
                                            jumpDistance = 1.8f;
                                        }
                                        else
                                        {
                                            if (intmap == 43)
                                            {
                                                forceJump = 5.2f;
                                                jumpDistance = 1;
                                            }
                                            else
                                            {
                                                if (intmap == 46)
                                                {
                                                    forceJump = 7.3f;
                                                    jumpDistance = 1.8f;
                                                }
                                                else
                                                {
                                                    if (intmap == 50)
                                                    {
                                                        forceJump = 6.9f;
                                                        jumpDistance = 0.85f;
                                                    }
                                                    else
                                                    {
                                                        if (intmap == 52)
                                                        {
                                                            forceJump = 6.5f;
                                                            jumpDistance = 1;
                                                        }
                                                        else
                                                        {
                                                            if (intmap == 53)
                                                            {
                                                                forceJump = 8f;
                                                                jumpDistance = 1.6f;
                                                            }
                                                            else
                                                            {
                                                                if (intmap == 57)
                                                                {
                                                                    forceJump = 8f;
                                                                    jumpDistance = 1.5f;
                                                                }
                                                                else
                                                                {
                                                                    if (intmap == 58)
                                                                    {
                                                                        forceJump = 7.5f;
                                                                        jumpDistance = 1.7f;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (intmap == 59)
                                                                        {
                                                                            forceJump = 7.2f;
                                                                            jumpDistance = 1.8f;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // The `idAI` 1 table uses impulses from 9 to 13, against 5.2 to 8 for `idAI` 0. The
            // same `jumpDistance` range is used for probing.
            if (idAI == 1)
            {
                // Maps not in this list get `forceJump` 12 and `jumpDistance` 2. Each listed value
                // is matched by exactly one branch of the chain below.
                if (intmap != 10 && intmap != 11 && intmap != 12 && intmap != 16 && intmap != 18 && intmap != 19
                    && intmap != 25 && intmap != 26 && intmap != 27 && intmap != 29 && intmap != 32 && intmap != 33
                    && intmap != 34 && intmap != 38 && intmap != 39 && intmap != 43 && intmap != 46 && intmap != 49
                    && intmap != 50 && intmap != 51 && intmap != 52 && intmap != 53 && intmap != 58 && intmap != 59)
                {
                    forceJump = 12;
                    jumpDistance = 2;
                }
                else
                {
                    if (intmap == 10)
                    {
                        forceJump = 10;
                        jumpDistance = 1.5f;
                    }
                    else
                    {
                        if (intmap == 11)
                        {
                            forceJump = 9.2f;
                            jumpDistance = 1;
                        }
                        else
                        {
                            if (intmap == 12)
                            {
                                forceJump = 12f;
                                jumpDistance = 1.5f;
                            }
                            else
                            {
                                if (intmap == 16)
                                {
                                    forceJump = 12;
                                    jumpDistance = 2;
                                }
                                else
                                {
                                    if (intmap == 18)
                                    {
                                        forceJump = 12.5f;
                                        jumpDistance = 2;
                                    }
                                    else
                                    {
                                        if (intmap == 19)
                                        {
                                            forceJump = 13;
                                            jumpDistance = 2.7f;
                                        }
                                        else
                                        {
                                            if (intmap == 25)
                                            {
                                                forceJump = 12.8f;
                                                jumpDistance = 2.3f;
                                            }
                                            else
                                            {
                                                if (intmap == 26)
                                                {
                                                    forceJump = 12.5f;
                                                    jumpDistance = 1.5f;
                                                }
                                                else
                                                {
                                                    if (intmap == 27)
                                                    {
                                                        forceJump = 13f;
                                                        jumpDistance = 1.5f;
                                                    }
                                                    else
                                                    {
                                                        if (intmap == 29)
                                                        {
                                                            forceJump = 12.5f;
                                                            jumpDistance = 2;
                                                        }
                                                        else
                                                        {
                                                            if (intmap == 32)
                                                            {
                                                                forceJump = 13;
                                                                jumpDistance = 2;
                                                            }
                                                            else
                                                            {
                                                                if (intmap == 33)
                                                                {
                                                                    forceJump = 13;
                                                                    jumpDistance = 2;
                                                                }
                                                                else
                                                                {
                                                                    if (intmap == 34)
                                                                    {
                                                                        forceJump = 12.5f;
                                                                        jumpDistance = 2;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (intmap == 38)
                                                                        {
                                                                            forceJump = 13;
                                                                            jumpDistance = 2;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (intmap == 39)
                                                                            {
                                                                                forceJump = 13;
                                                                                jumpDistance = 2.2f;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (intmap == 43)
                                                                                {
                                                                                    forceJump = 9f;
                                                                                    jumpDistance = 1;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (intmap == 46)
                                                                                    {
                                                                                        forceJump = 12.5f;
                                                                                        jumpDistance = 2;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (intmap == 49)
                                                                                        {
                                                                                            forceJump = 11;
                                                                                            jumpDistance = 1.5f;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (intmap == 50)
                                                                                            {
                                                                                                forceJump = 12f;
                                                                                                jumpDistance = 0.85f;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (intmap == 51)
                                                                                                {
                                                                                                    forceJump = 11;
                                                                                                    jumpDistance = 1.9f;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (intmap == 52)
                                                                                                    {
                                                                                                        forceJump = 10.5f;
                                                                                                        jumpDistance = 1;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (intmap == 53)
                                                                                                        {
                                                                                                            forceJump = 13;
                                                                                                            jumpDistance = 1.9f;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (intmap == 58)
                                                                                                            {
                                                                                                                forceJump = 12;
                                                                                                                jumpDistance = 2;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (intmap == 59)
                                                                                                                {
                                                                                                                    forceJump = 11.3f;
                                                                                                                    jumpDistance = 1.8f;
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the map number that `Start` reads. It has an effect only if called before that first
    /// `Start`, because the jump values are not recomputed later.
    /// </summary>
    public void map(int map)
    {
        intmap = map;
    }
    /// <summary>
    /// While `die` is true, `Update` does nothing at all. The body keeps its current Rigidbody2D
    /// velocity and `onGround` is not refreshed.
    /// </summary>
    public void checkDieAI(bool dieAI)
    {
        die = dieAI;
    }
    // Update is called once per frame
    void Update()
    {
        if (!die)
        {
            // This early return sits before `IsOnGround`, so a frozen `idAI` 1 bot also keeps its
            // stale `onGround` and `jumping` flags until `checkMove` clears.
            if (idAI == 1 && checkMove) return;
            IsOnGround();

            // Landing test. It needs both ground contact and at least 0.5 units from
            // `posStartJump`. On the take-off frame the body still touches ground, and without the
            // distance check `jumping` would clear at once.
            if (onGround && jumping)
            {
                if (Vector3.Distance(transform.position, posStartJump) >= 0.5f)
                {
                    jumping = false;
                    //change direct
                    float tempDir = dirForUp;
                    // After landing, the up heading is re-aimed at the target. If that changes it,
                    // `Random.Range(0, 10)` returns an int from 0 to 9, and values 5 to 9 restore
                    // the old heading. That gives an even chance of keeping the previous
                    // direction.
                    dirForUp = target.position.x - transform.position.x > 0 ? 1 : -1;
                    if (tempDir != dirForUp)
                    {
                        if (UnityEngine.Random.Range(0, 10) >= 5)
                        {
                            dirForUp = tempDir;
                        }
                    }
                    dirForDown = target.position.x - transform.position.x > 0 ? 1 : -1;
                    dir = target.position.x - transform.position.x > 0 ? 1 : -1;

                    // Each of the three headings is reversed independently if a `ground` collider
                    // sits within 0.3 units in that direction at half-unit height. This keeps the
                    // bot from landing and immediately walking into a wall.
                    if (CheckBoxNearly(transform.position, dirForUp * transform.right))
                    {
                        dirForUp = dirForUp * -1;
                    }
                    if (CheckBoxNearly(transform.position, dirForDown * transform.right))
                    {
                        dirForDown = dirForDown * -1;
                    }
                    if (CheckBoxNearly(transform.position, dir * transform.right))
                    {
                        dir = dir * -1;
                    }
                }
            }

            // Self minus target. Positive x means the target is to the left.
            Vector3 dstSquare = (transform.position ) - target.transform.position;

            // Close enough in both axes while grounded: horizontal motion stops and vertical
            // velocity is kept. This test comes before the attack test, so inside this 0.5 box no
            // attack animation is started.
            if (Mathf.Abs(dstSquare.x) < 0.5f && Mathf.Abs(dstSquare.y) < 0.5f && onGround)
            {
                rigid.velocity = new Vector2(0, rigid.velocity.y);

                return;
            }
            // Attack range is a straight-line distance of at most 2 together with a height gap of
            // at most 1. For example, the target 1.5 to the right and 0.3 above gives magnitude
            // about 1.53, so the bot faces right and plays the attack. Returning here skips all
            // movement, so velocity is left untouched.
            if (dstSquare.magnitude <= 2 && Mathf.Abs(transform.position.y - target.position.y) <= 1)
            {
                if (transform.position.x <= target.position.x)
                {
                    transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                }
                else transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                SpineChar.AnimationPlayerAttack();

                return;
            }


            // Mode for this frame: up or down when the target is more than 1.5 units above or
            // below, otherwise left or right by x.
            MoveDirect currentDirect = CheckDirectTarget();

            // The up heading is re-aimed only on the frame up mode is entered, and not mid-jump.
            // While staying in up mode, the heading changes only through the turn-around rules
            // below, so the bot can walk away from the target to find a route.
            if (direct != MoveDirect.up &&
            currentDirect == MoveDirect.up && !jumping)
            {
                dirForUp = target.position.x - transform.position.x > 0 ? 1 : -1;
            }
            if (direct != MoveDirect.down &&
                currentDirect == MoveDirect.down && !jumping)
            {
                dirForDown = target.position.x - transform.position.x > 0 ? 1 : -1;
            }


            // Any entry into left or right, including a direct switch from right to left, re-aims
            // `dir` at the target unless a jump is in progress.
            if ((direct != MoveDirect.right && currentDirect == MoveDirect.right)
                 || (direct != MoveDirect.left && currentDirect == MoveDirect.left))
            {
                if (!jumping)
                    dir = target.position.x - transform.position.x > 0 ? 1 : -1;
            }

            direct = currentDirect;

            if (direct == MoveDirect.up)
            {
                // Facing is shown by the sign of `localScale.x`. `transform.right` depends on
                // rotation only, not scale, so every probe and velocity below multiplies by the
                // heading explicitly.
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * dirForUp, transform.localScale.y, transform.localScale.z);
                if (onGround)
                {
                    // Hole probe origin, 0.4 units ahead of the feet in the current heading.
                    Vector3 posCheck = transform.position + transform.right * dirForUp * distanceCheckHole;
                    bool checkHole = CheckHole(posCheck);
                    bool checkBoxUpHead = CheckBoxUpHead(transform.position, transform.right * dirForUp);

                    bool checkBoxAhead = CheckBoxAhead(transform.position, transform.right * dirForUp);
					// While `jumping` is still set, even on the ground, no new jump is started.
					// Control falls through to the run velocity instead.
					if(!jumping)
                    {
                    if (checkBoxAhead)
                    {

                     
                        // If the obstacle is tall (something within 2 to 3 units above the feet)
                        // or already within 0.3 units, the bot turns around instead of jumping.
                        // After the two assignments, the x velocity equals `speedx` times the new
                        // heading, and y is kept.
                        if (CheckBoxUp(transform.position + new Vector3(0, 2)) || CheckBoxNearly(transform.position, dirForUp * transform.right))
                        {
                            rigid.velocity = new Vector2(0, rigid.velocity.y);
                            dirForUp = dirForUp * -1;
                            rigid.velocity = new Vector2(speedx * dirForUp, rigid.velocity.y);
                            return;
                        }
                        // Velocity is zeroed before the impulse so the jump arc depends only on
                        // the impulse, not on run speed or fall speed left from this frame.
                        rigid.velocity = new Vector2(0, 0);
                        float force = 0;
                        Vector2 jumpDirect = GetJumpDirect(transform.position, transform.right * dirForUp, out force);

                        // Direction comes from `GetJumpDirect` and is normalized, so only its
                        // ratio matters. Its force adds a third of the obstacle height to the
                        // impulse. For example, a box top 1 unit above with the hit 1.5 ahead
                        // gives direction (0.15, 0.33) and magnitude `forceJump` + 0.33.
                        rigid.AddForce(new Vector2(jumpDirect.x * dirForUp, jumpDirect.y).normalized * (forceJump + force / 3), ForceMode2D.Impulse);
                        posStartJump = transform.position;
                        jumping = true;
                        // Take-off effect from pool slot 2 of `effectRunjump`, placed at the feet.
                        effjump = PoolsControll.GetObjectPool(effectRunjump[2]);
                        effjump.transform.position = transform.position;
                        effjump.GetComponent<scrpit_poolAll>().showDell();
                        return;
                    }
                    // Reached only when nothing blocks ahead at foot level. `CheckBoxUpHead` is
                    // true for a ledge 1 unit ahead at 2 to 3 units up with clear space directly
                    // overhead.
                    if (checkBoxUpHead)
                    
                    {
                        float force = 0, distance = 0.3f;

                        // Absolute height of the ledge top above the feet. If `GetBoxHeight` finds
                        // nothing, it returns the feet's y, giving height 0.
                        float height = GetBoxHeight(transform.position, transform.right * dirForUp) - transform.position.y;
                        height = Mathf.Abs(height);

                        if (height > 3)
                        {
                            force = force + 1.5f;
                            distance = 0.1f;
                        }
                        else if (height > 2.5f)
                        {
                            force = force + 1;
                            distance = distance - 0.15f;

                        }
                        else if (height > 2)
                        {
                            force = force + 1f;
                            distance = 0.2f;

                        }
                        // Final lean and extra force both scale with height. For example, height
                        // 2.4 gives lean 0.12 and extra 1.2, so the impulse points along (0.12, 1)
                        // normalized, nearly straight up, with magnitude `forceJump` + 1.2.
                        distance = height / 20;
                        force = height / 2;
                        rigid.velocity = new Vector2(0, 0);
                        rigid.AddForce(new Vector2(distance * dirForUp, 1).normalized * (forceJump + force), ForceMode2D.Impulse);
                        posStartJump = transform.position;
                        jumping = true;
                        effjump = PoolsControll.GetObjectPool(effectRunjump[2]);
                        effjump.transform.position = transform.position;
                        effjump.GetComponent<scrpit_poolAll>().showDell();
                        return;

                    }
                    // Jumps record posStartJump so the landing test in the next frames
                    // measures from the take-off point.
                    if (checkHole)
                    {
                      
                        rigid.velocity = new Vector2(0, 0);
                        // Vertical part of the hole jump, chosen by `GetJumpForceY` from what is
                        // underfoot and whether a wall lies within 3 units ahead.
                        float jumpForceY = GetJumpForceY((int)dirForUp);
                        posStartJump = transform.position;
                        // The horizontal part is fixed at 2 and the total is always `forceJump`. A
                        // plain floor gives (2, 3), about 56 degrees. A wall within 3 units gives
                        // (2, 9.5), about 78 degrees. A `TAG_SPUPER` floor gives (2, 10).
                        rigid.AddForce(new Vector2(2 * dirForUp, jumpForceY).normalized * forceJump, ForceMode2D.Impulse);

                        jumping = true;
                        effjump = PoolsControll.GetObjectPool(effectRunjump[2]);
                        effjump.transform.position = transform.position;
                        effjump.GetComponent<scrpit_poolAll>().showDell();
                        return;
                    }
                    }


                    //run
                    SpineChar.AnimationPlayerRun();
                    // Assigning the Vector3 replaces the whole velocity. The y part becomes
                    // `transform.right.y` times the speed, which is 0 for an unrotated body, so
                    // any vertical speed is cleared while running on ground.
                    rigid.velocity = transform.right * speedx * dirForUp;

                


                }
                else
                {
                    // In the air, only a wall within 0.3 units at half-unit height is checked. The
                    // heading reverses and x velocity is set at once so the arc bends away from
                    // the wall.
                    bool checkBoxNearly = CheckBoxNearly(transform.position, dirForUp * transform.right);
                    if (checkBoxNearly)
                    {
                        rigid.velocity = new Vector2(0, rigid.velocity.y);
                        dirForUp = dirForUp * -1;
                        rigid.velocity = new Vector2(speedx * dirForUp, rigid.velocity.y);
                        return;
                    }
                }
                // This runs after the ground branch unless it returned. A `boder` collider within
                // 1 unit ahead reverses the heading, acting as a hard limit independent of jumps.
                bool cannotMove = CannotMove(transform.position, transform.right * dirForUp);

                if (cannotMove)
                {
                    //thay doi huong
                    rigid.velocity = new Vector2(0, rigid.velocity.y);
                    dirForUp = dirForUp * -1;
                    rigid.velocity = new Vector2(speedx * dirForUp, rigid.velocity.y);
                    return;

                }
            }
            else
            {
                // Same structure as up mode but with `dirForDown`. In this mode the hole check
                // comes before the box check, so the bot prefers dropping or jumping across a gap
                // over climbing.
                if (direct == MoveDirect.down)
                {
                    transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * dirForDown, transform.localScale.y, transform.localScale.z);
                    if (onGround)
                    {
                        Vector3 posCheck = transform.position + transform.right * dirForDown * distanceCheckHole;
                        bool checkHole = CheckHole(posCheck);

                        bool checkBoxUpHead = CheckBoxUpHead(transform.position, transform.right * dirForDown);

                        bool checkBoxAhead = CheckBoxAhead(transform.position, transform.right * dirForDown);
                        if(!jumping)
                        {
                        if (checkHole)
                        {

                            rigid.velocity = new Vector2(0, 0);
                            float jumpForceY = GetJumpForceY(dirForDown);
                            posStartJump = transform.position;

                            // With a box also ahead, the jump uses the steeper (2, y) at full
                            // force. Without one it uses the flatter (3, y) at 80% force. For
                            // example, on plain floor: (3, 3) normalized times 0.8·`forceJump` is
                            // a 45-degree hop.
                            if (checkBoxAhead)
                            {
                                rigid.AddForce(new Vector2(2 * dirForDown, jumpForceY).normalized * forceJump, ForceMode2D.Impulse);
                            }
                            else
                            {

                                rigid.AddForce(new Vector2(3 * dirForDown, jumpForceY).normalized * forceJump * 0.8f, ForceMode2D.Impulse);

                            }
                            jumping = true;
                            effjump = PoolsControll.GetObjectPool(effectRunjump[2]);
                            effjump.transform.position = transform.position;
                            effjump.GetComponent<scrpit_poolAll>().showDell();
                            return;

                        }


                        if (checkBoxAhead)
                        {


                            // Same turn-around rule as in up mode: a tall obstacle or one within
                            // 0.3 units reverses `dirForDown` instead of jumping.
                            if (CheckBoxUp(transform.position + new Vector3(0, 2)) || CheckBoxNearly(transform.position, dirForDown * transform.right))
                            {
                                rigid.velocity = new Vector2(0, rigid.velocity.y);
                                dirForDown = dirForDown * -1;
                                rigid.velocity = new Vector2(speedx * dirForDown, rigid.velocity.y);
                                return;
                            }
                            rigid.velocity = new Vector2(0, 0);
                            float force = 0;
                            Vector2 jumpDirect = GetJumpDirect(transform.position, transform.right * dirForDown, out force);

                            rigid.AddForce(new Vector2(jumpDirect.x * dirForDown, jumpDirect.y).normalized * (forceJump + force / 3), ForceMode2D.Impulse);
                            posStartJump = transform.position;
                            jumping = true;
                            // Unlike the hole jump above, this jump spawns no take-off effect.
                            return;
                        }
                        }

                        //run
                        SpineChar.AnimationPlayerRun();
                        // Same whole-velocity assignment as the up-mode run. The vertical speed is
                        // replaced by the y part of `transform.right`.
                        rigid.velocity = transform.right * speedx * dirForDown;


                    }
                    else
                    {
                        bool checkBoxNearly = CheckBoxNearly(transform.position, dirForDown * transform.right);
                        if (checkBoxNearly)
                        {
                            rigid.velocity = new Vector2(0, rigid.velocity.y);
                            dirForDown = dirForDown * -1;
                            rigid.velocity = new Vector2(speedx * dirForDown, rigid.velocity.y);
                            return;
                        }
                    }
                    // Border check for down mode. A `boder` hit within 1 unit reverses
                    // `dirForDown`.
                    bool cannotMove = CannotMove(transform.position, transform.right * dirForDown);

                    if (cannotMove)
                    {
                        //thay doi huong
                        rigid.velocity = new Vector2(0, rigid.velocity.y);
                        dirForDown = dirForDown * -1;
                        rigid.velocity = new Vector2(speedx * dirForDown, rigid.velocity.y);
                        return;

                    }
                }
                else
                {
                    // Sideways mode has no `CheckBoxUpHead` step. Only foot-level obstacles and
                    // holes trigger jumps.
                    if (direct == MoveDirect.left || direct == MoveDirect.right)
                    {
                        // The sideways heading `dir` drives facing, probes and velocity in this
                        // branch.
                        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * (dir), transform.localScale.y, transform.localScale.z);
                        if (onGround)
                        {
                            Vector3 posCheck = transform.position + transform.right * dir * distanceCheckHole;
                            bool checkHole = CheckHole(posCheck);

                            bool checkBoxAhead = CheckBoxAhead(transform.position, transform.right * dir);
                            if(!jumping)
                            {
                            // Here the box check has priority over the hole check, as in up mode.
                            if (checkBoxAhead)
                            {


                                // Tall or very close obstacle: reverse `dir` instead of jumping.
                                if (CheckBoxUp(transform.position + new Vector3(0, 2)) || CheckBoxNearly(transform.position, dir * transform.right))
                                {
                                    rigid.velocity = new Vector2(0, rigid.velocity.y);
                                    dir = dir * -1;
                                    rigid.velocity = new Vector2(speedx * dir, rigid.velocity.y);
                                    return;
                                }
                                rigid.velocity = new Vector2(0, 0);
                                float force = 0;
                                Vector2 jumpDirect = GetJumpDirect(transform.position, transform.right * dir, out force);

                                // Same obstacle jump as in the other modes, using `dir`. No
                                // take-off effect is spawned on this path.
                                rigid.AddForce(new Vector2(jumpDirect.x * dir, jumpDirect.y).normalized * (forceJump + force / 3), ForceMode2D.Impulse);
                                posStartJump = transform.position;
                                jumping = true;
                                return;
                            }

                            if (checkHole)
                            {

                                rigid.velocity = new Vector2(0, 0);
                                float jumpForceY = GetJumpForceY(dir);
                                posStartJump = transform.position;
                                // Hole jump with the fixed horizontal part 2 and magnitude
                                // `forceJump`. The vertical part comes from `GetJumpForceY`.
                                rigid.AddForce(new Vector2(2 * dir, jumpForceY).normalized * forceJump, ForceMode2D.Impulse);
                                jumping = true;
                                return;
                            }
                            }



                            //run
                            SpineChar.AnimationPlayerRun();
                            // Whole-velocity run assignment along `transform.right`, scaled by
                            // `speedx` and `dir`.
                            rigid.velocity = transform.right * speedx * dir;


                        }
                        else
                        {
                            // Airborne wall check for sideways mode, reversing `dir` within 0.3
                            // units.
                            bool checkBoxNearly = CheckBoxNearly(transform.position, dir * transform.right);
                            if (checkBoxNearly)
                            {
                                rigid.velocity = new Vector2(0, rigid.velocity.y);
                                dir = dir * -1;
                                rigid.velocity = new Vector2(speedx * dir, rigid.velocity.y);
                                return;
                            }
                        }
                        // Last step of `Update`, so no return follows the reversal.
                        bool cannotMove = CannotMove(transform.position, transform.right * dir);

                        if (cannotMove)
                        {
                            //thay doi huong
                            rigid.velocity = new Vector2(0, rigid.velocity.y);
                            dir = dir * -1;
                            rigid.velocity = new Vector2(speedx * dir, rigid.velocity.y);

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Initial velocity that reaches `goToJumpTo` after `timeToJump` seconds under a fixed downward
    /// gravity of 19.6, from v = (d − ½·g·t²)/t. For example, a point 2 right and 1 up with t =
    /// 0.5: −½·0.25·(0, −19.6) = (0, 2.45), so v = (2, 3.45)/0.5 = (4, 6.9). The z part is dropped
    /// by the Vector2 return.
    /// </summary>
    public Vector2 SetVelocityToJump(Vector3 goToJumpTo, float timeToJump)
    {
        Vector3 gravity = 19.6f * Vector3.down;

        return (goToJumpTo - transform.position - Mathf.Pow(timeToJump, 2) * 0.5f * gravity) / timeToJump;
    }
    /// <summary>
    /// Launch velocity for an arc that rises `bulletVy` above the start, then falls to the target.
    /// `vy` is the vertical speed needed for that rise, `t1` the time to the apex, `t2` the fall
    /// time, and x is the horizontal gap divided by the total time. `Mathf.Sqrt` of a negative
    /// product yields NaN.
    /// </summary>
    Vector2 calculatorVelocity(Vector2 position, Vector2 target)
    {
        float y = position.y - target.y;
        float vy = Mathf.Sqrt((bulletVy - y) * 2 * bulletDownVelocity);
        float t1 = Mathf.Abs(vy / bulletDownVelocity);
        float s = 2 * (bulletVy + y);
        float t2 = Mathf.Sqrt(Mathf.Abs(s / Mathf.Abs(bulletDownVelocity)));
        return new Vector2(Mathf.Abs(target.x - position.x) / (t1 + t2), vy);
    }
    /// <summary>
    /// A zero-length CircleCast with radius 0.1 acts as an overlap test at the pivot. The bot
    /// counts as grounded only while its pivot is within 0.1 units of a `ground` collider. The
    /// result is also stored in `onGround`.
    /// </summary>
    private bool IsOnGround()
    {
        RaycastHit2D hit = Physics2D.CircleCast(transform.position, .1f, Vector2.zero, 0, ground);
        if (hit.transform != null)
        {
            onGround = true;
            return onGround;
        }

        onGround = false;
        return onGround;
    }

    /// <summary>
    /// Vertical difference wins over horizontal. A target exactly 1.5 units above still counts as
    /// level. Equal x returns left.
    /// </summary>
    public MoveDirect CheckDirectTarget()
    {
        if (target.transform.position.y > transform.position.y + 1.5f)
        {

            return MoveDirect.up;
        }


        if (target.transform.position.y < transform.position.y - 1.5f)
        {

            return MoveDirect.down;
        }
        if (target.transform.position.x > transform.position.x)
        {


            return MoveDirect.right;
        }
        return MoveDirect.left;
    }

    /// <summary>
    /// True when the `ground` colliders within 0.4 units below this body and below `pos` are the
    /// same object. If both rays miss, both transforms are null and the result is also true.
    /// </summary>
    private bool IsSameGround(Vector2 pos)
    {
        RaycastHit2D result = Physics2D.Raycast(transform.position, Vector2.down, 0.4f, ground);
        RaycastHit2D resultPos = Physics2D.Raycast(pos, Vector2.down, 0.4f, ground);
        return result.transform == resultPos.transform;
    }

    /// <summary>
    /// True when no `ground` collider lies within `holdDistance` below `pos`. Converting
    /// RaycastHit2D to bool tests for a hit collider.
    /// </summary>
    bool CheckHole(Vector3 pos)
    {
        RaycastHit2D hit;
        hit = Physics2D.Raycast(pos, Vector3.down, holdDistance, ground);
        return !hit;
    }

    /// <summary>
    /// Two probes from 0.25 units above the feet. Objects tagged "chain" are ignored, so a chain
    /// hit on the first ray still lets the second ray decide.
    /// </summary>
    bool CheckBoxAhead(Vector3 pos, Vector3 dir)
    {
        pos += new Vector3(0, 0.25f);
        RaycastHit2D hit;
        // Vertical probe: a ray going up 1.75 units at `jumpDistance` ahead. It catches any
        // obstacle spanning 0.25 to 2 units above the feet at that distance, such as the far part
        // of a box.
        hit = Physics2D.Raycast(pos + dir * jumpDistance, Vector2.up, 1.75f, ground);
        if (hit.transform != null && hit.transform.tag != "chain")
        {
            return true;
        }
        // Horizontal probe: catches a face within `jumpDistance` straight ahead at 0.25 units
        // height.
        hit = Physics2D.Raycast(pos, dir, jumpDistance, ground);
        if (hit.transform != null && hit.transform.tag != "chain")
        {

            return true;
        }
        return false;
    }
    /// <summary>
    /// Used only by `GetJumpForceY`. A `ground` collider within 3 units ahead at 0.25 units height
    /// makes the hole jump steeper.
    /// </summary>
    bool CheckBoxCross(Vector3 pos, Vector3 dir)
    {
        pos += new Vector3(0, 0.25f);
        RaycastHit2D hit;
        hit = Physics2D.Raycast(pos, dir, 3f, ground);
        return hit;
    }

    /// <summary>
    /// Short 0.3-unit forward ray at half-unit height. Every mode uses it to reverse a heading just
    /// before contact.
    /// </summary>
    bool CheckBoxNearly(Vector3 pos, Vector3 dir)
    {

        RaycastHit2D hit;
        hit = Physics2D.Raycast(pos + new Vector3(0, .5f), dir, 0.3f, ground);
        return hit;
    }

    /// <summary>
    /// Probes start 2 units above the feet, roughly head height.
    /// </summary>
    bool CheckBoxUpHead(Vector3 pos, Vector3 dir)
    {
        pos += new Vector3(0, 2);
        RaycastHit2D hit;
        hit = Physics2D.Raycast(pos, Vector3.up, distanceCheckUper, ground);
        // Something directly overhead within 1 unit returns false. That blocks the ledge jump,
        // because the bot would hit it on the way up.
        if (hit)
        {
            return false;
        }
        else
        {
            // The same upward ray shifted 1 unit ahead. A hit means a ledge starting 2 to 3 units
            // up in front.
            hit = Physics2D.Raycast(pos + dir * (distanceCheckUper), Vector3.up, distanceCheckUper, ground);
            return hit;
        }

    }

    /// <summary>
    /// World y of the top of the object found ahead at 1.7 to 2.7 units up: position.y + offset.y +
    /// half the box height, or the radius for a circle. Scale is not applied. Returns pos.y (no
    /// height) when nothing is found.
    /// </summary>
    float GetBoxHeight(Vector3 pos, Vector3 dir)
    {

        // The upward ray starts 1.7 units above the feet and `distanceCheckUper` (1) ahead, so it
        // matches the column `CheckBoxUpHead` tested, starting slightly lower.
        RaycastHit2D resultUp = Physics2D.Raycast(pos + Vector3.up * 1.7f + dir * distanceCheckUper, Vector3.up, distanceCheckUper, ground);
        if (resultUp.collider != null)
        {
            var boxHit = resultUp.transform;
            if (boxHit.gameObject.GetComponent<BoxCollider2D>() != null)
            {

                float height = resultUp.collider.gameObject.GetComponent<BoxCollider2D>().size.y / 2 + resultUp.transform.position.y
                + resultUp.collider.gameObject.GetComponent<BoxCollider2D>().offset.y;

                return height;

            }
            else
            {

                if (boxHit.gameObject.GetComponent<CircleCollider2D>() != null)
                {

                    float height = boxHit.gameObject.GetComponent<CircleCollider2D>().radius + resultUp.transform.position.y
                    + resultUp.collider.gameObject.GetComponent<CircleCollider2D>().offset.y;
                    return height;
                }
            }

        }
        // With no hit, the caller's height becomes 0, so the ledge jump gets no lean and no extra
        // force and goes straight up with `forceJump`.
        return pos.y;
    }

    /// <summary>
    /// Returns a direction whose x is a tenth of the horizontal gap to the hit point and whose y is
    /// a third of the obstacle top's height above the feet. `force` receives the full top height
    /// only for a BoxCollider2D. Unlike `CheckBoxAhead`, it does not skip objects tagged "chain".
    /// </summary>
    Vector2 GetJumpDirect(Vector3 pos, Vector3 dir, out float force)
    {
        force = 0;
        pos += new Vector3(0, 0.25f);

        // Tries the vertical probe ahead first and falls back to the horizontal one. This is the
        // same ray pair `CheckBoxAhead` used.
        RaycastHit2D resultUp = Physics2D.Raycast(pos + dir * jumpDistance, Vector2.up, 1.75f, ground);
        if (resultUp.transform == null)
        {
            resultUp = Physics2D.Raycast(pos, dir, jumpDistance, ground);
        }

        if (resultUp.transform != null)
        {
            var boxHit = resultUp.transform;
            if (boxHit.gameObject.GetComponent<BoxCollider2D>() != null)
            {

                Vector2 sizeHit = boxHit.gameObject.GetComponent<BoxCollider2D>().size;

                Vector2 offsetHit = boxHit.gameObject.GetComponent<BoxCollider2D>().offset;
                // Example: hit point 1.5 ahead and a box whose top is 1 unit above the feet give
                // distance 0.15, height 0.33 and force 1. `Update` adds force/3 to the impulse.
                float distance = Mathf.Abs(resultUp.point.x - transform.position.x);
                distance /= 10;
                float height = (sizeHit.y / 2 + offsetHit.y + boxHit.transform.position.y - transform.position.y) / 3;

                // Box top height above the feet, using the unscaled collider size and offset plus
                // the object's world y.
                force = (sizeHit.y / 2 + offsetHit.y + boxHit.transform.position.y - transform.position.y);
                return new Vector2(distance, height);

            }
            else
            {

                if (boxHit.gameObject.GetComponent<CircleCollider2D>() != null)
                {

                    float radius = boxHit.gameObject.GetComponent<CircleCollider2D>().radius;
                    Vector2 offsetHit = boxHit.gameObject.GetComponent<CircleCollider2D>().offset;
                    float distance = Mathf.Abs(resultUp.point.x - transform.position.x);
                    distance /= 10;
                    float height = (radius + offsetHit.y + boxHit.transform.position.y - transform.position.y) / 3;
                    // Circle obstacles use the radius as half-height and leave `force` at 0, so
                    // the impulse stays at `forceJump`.
                    return new Vector2(distance, height);
                }

                // This branch reads the first child's box, when the hit object has one.
                if (boxHit.transform.childCount > 0 && boxHit.transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>() != null)
                {

                    BoxCollider2D collider = boxHit.transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>();
                    Vector2 sizeHit = collider.size;

                    Vector2 offsetHit = collider.offset;
                    float distance = Mathf.Abs(resultUp.point.x - transform.position.x);
                    distance /= 10;
                    float height = (sizeHit.y / 2 + offsetHit.y + boxHit.transform.position.y - transform.position.y) / 3;
                    // With a child collider, the offset is from the child but the position is the
                    // parent's. The absolute value keeps the jump upward even if the computed top
                    // is below the feet.
                    height = Mathf.Abs(height);
                    return new Vector2(distance, height);

                }

            }

        }
        // Fallback for no hit or an unrecognised collider: (0, 10) normalizes to straight up.
        return new Vector2(0, 10);
    }
    /// <summary>
    /// Variant without the force output. It uses only the vertical probe, with no horizontal
    /// fallback, and its box branch divides the gap by 20 instead of 10. For example, a 1.5-unit
    /// gap gives x 0.075.
    /// </summary>
    Vector2 GetJumpDirect(Vector3 pos, Vector3 dir)
    {

        pos += new Vector3(0, 0.25f);

        RaycastHit2D resultUp = Physics2D.Raycast(pos + dir * jumpDistance, Vector2.up, 1.75f, ground);
        if (resultUp.transform != null)
        {


            var boxHit = resultUp.transform;
            if (boxHit.gameObject.GetComponent<BoxCollider2D>() != null)
            {

                Vector2 sizeHit = boxHit.gameObject.GetComponent<BoxCollider2D>().size;

                Vector2 offsetHit = boxHit.gameObject.GetComponent<BoxCollider2D>().offset;
                float distance = Mathf.Abs(resultUp.point.x - transform.position.x);
                distance /= 20;
                float height = (sizeHit.y / 2 + offsetHit.y + boxHit.transform.position.y - transform.position.y) / 3;

                return new Vector2(distance, height);

            }
            else
            {

                if (boxHit.gameObject.GetComponent<CircleCollider2D>() != null)
                {

                    float radius = boxHit.gameObject.GetComponent<CircleCollider2D>().radius;
                    Vector2 offsetHit = boxHit.gameObject.GetComponent<CircleCollider2D>().offset;
                    float distance = Mathf.Abs(resultUp.point.x - transform.position.x);
                    distance /= 10;
                    float height = (radius + offsetHit.y + boxHit.transform.position.y - transform.position.y) / 3;
                    return new Vector2(distance, height);
                }

                if (boxHit.transform.childCount > 0 && boxHit.transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>() != null)
                {

                    BoxCollider2D collider = boxHit.transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>();
                    Vector2 sizeHit = collider.size;

                    Vector2 offsetHit = collider.offset;
                    float distance = Mathf.Abs(resultUp.point.x - transform.position.x);
                    distance /= 10;
                    float height = (sizeHit.y / 2 + offsetHit.y + boxHit.transform.position.y - transform.position.y) / 3;
                    height = Mathf.Abs(height);
                    return new Vector2(distance, height);

                }

            }


        }
        return new Vector2(0, 10);
    }
    /// <summary>
    /// True when a `ground` collider lies within 1 unit above `pos`. Callers pass a point 2 units
    /// above the feet to detect obstacles too tall to jump.
    /// </summary>
    bool CheckBoxUp(Vector3 pos)
    {
        RaycastHit2D hit;
        hit = Physics2D.Raycast(pos, Vector2.up, 1f, ground);
        return hit;
    }
    /// <summary>
    /// Hard border check on the `boder` mask only: true for a hit within 1 unit along `dir`.
    /// </summary>
    bool CannotMove(Vector3 pos, Vector3 dir)
    {
        RaycastHit2D resultBoder;
        resultBoder = Physics2D.Raycast(pos, dir, 1f, boder);

        if (resultBoder)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Vertical part of a hole jump (its horizontal part is 2 or 3). A floor tagged `TAG_SPUPER`
    /// gives 10. Other floor gives 9.5 with a wall within 3 units ahead, else 3. No floor within
    /// `holdDistance` gives 5.
    /// </summary>
    float GetJumpForceY(int dir = 1)
    {

        RaycastHit2D hit;
        hit = Physics2D.Raycast(transform.position, Vector3.down, holdDistance, ground);

        if (hit.collider != null)
        {
            // The tag check comes first, so a `TAG_SPUPER` floor gives 10 even when a wall is
            // ahead.
            if (hit.collider.tag == "TAG_SPUPER")
            {
                return 10;
            }
            else
            {
                bool checkCross = CheckBoxCross(transform.position, transform.right * dir);
                if (checkCross) return 9.5f;
                return 3;
            }
        }
        return 5;
    }

    /// <summary>
    /// Spawns the run effect from pool slot 1 of `effectRunjump` at the feet, but only while no
    /// jump is in progress.
    /// </summary>
    public void showrun() {
		if(!jumping){
			effjump=PoolsControll.GetObjectPool(effectRunjump[1]);
				effjump.transform.position=transform.position;
				effjump.GetComponent<scrpit_poolAll>().showDell();
		}
	}
}
