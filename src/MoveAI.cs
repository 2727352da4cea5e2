/*
 * Drives an AI character toward `target` every frame through a Rigidbody2D. Each frame it picks a
 * mode (up, down, left or right) from where the target sits. It runs along the ground and fires
 * impulse jumps when raycasts on the `ground` layer find a box ahead, a ledge overhead or a hole.
 * Start sets jump tuning (forceJump, jumpDistance) once from idAI and intmap, so map() must be
 * called before Start runs. Each mode keeps its own direction sign (dirForUp, dirForDown, dir),
 * flipped by short wall probes. Near the target it faces it and plays attack or idle instead of
 * moving.
 */
using Firebase.Analytics;
using Spine;
using Spine.Unity;
using UnityEngine;

public class MoveAI : CanPoolObject
{

	private Controll_game controll;

    [SerializeField]
    private SkeletonAnimationController SpineChar;

    public Transform target;

	public Transform targetJump;

	/// <summary>
	/// Horizontal sign (+1 right, -1 left) used only in left/right mode; set again on landing and
	/// whenever the mode switches to left or right on the ground.
	/// </summary>
	private int dir;

	public float speed;

    /// <summary>
    /// Run speed. Start adds a random offset in [-0.5, 1.0], so a value of 3 becomes anything from
    /// 2.5 to 4.0 and instances spread apart.
    /// </summary>
    public float speedx;


	/// <summary>
	/// Set at the top of each active Update by IsOnGround; every branch below reads this frame's
	/// value.
	/// </summary>
	public bool onGround;

	/// <summary>
	/// Set true at every take-off and cleared by Update on landing. While true, no new jump can
	/// start and mode changes keep the old direction signs.
	/// </summary>
	public bool jumping;

	/// <summary>
	/// Mode from the previous frame; Update compares it with CheckDirectTarget to tell that the
	/// mode has just changed.
	/// </summary>
	public MoveDirect direct;

	[SerializeField]
	private Bot bot;

	private int index;

	public Vector3 velocity;

	public GameObject tagetray;

	private Rigidbody2D rigid;

	public LayerMask ground;

	public LayerMask boder;

	/// <summary>
	/// Reach of the probes ahead in CheckBoxAhead and GetJumpDirect; set only in Start.
	/// </summary>
	private float jumpDistance;

	/// <summary>
	/// Base jump impulse magnitude; set only in Start.
	/// </summary>
	private float forceJump;

	/// <summary>
	/// Selects the tuning table in Start. Values other than 0 or 1 leave forceJump and jumpDistance
	/// at 0. With idAI 1, a true checkMove freezes Update.
	/// </summary>
	public int idAI;

	public bool checkMove = false;

	/// <summary>
	/// Written by map() and read only in Start.
	/// </summary>
	private int intmap = 0;

    [SerializeField]
    private CircleCollider2D circleHead;

    public GameObject[] effectRunjump;

    private GameObject effjump;
    private bool die;
	/// <summary>
	/// Length of the downward probe in CheckHole and GetJumpForceY; no ground within 1 unit below
	/// counts as a hole.
	/// </summary>
	private float holdDistance = 1f;

	/// <summary>
	/// How far ahead of the body, along the facing direction, the hole probe starts.
	/// </summary>
	private float distanceCheckHole = 0.4f;

	/// <summary>
	/// Used both as the sideways offset and as the ray length of the overhead ledge probes.
	/// </summary>
	private float distanceCheckUper = 1f;

	/// <summary>
	/// Direction signs for up and down modes. dirForUp is a float and dirForDown an int, but both
	/// only ever hold ±1.
	/// </summary>
	private float dirForUp = 1f;

	private int dirForDown = 1;

    private Vector3 posJumpto;

    private Vector3 posStartJump;

    private bool SPUPER;

    private float bulletVy;
    private float bulletDownVelocity;


	private void Start()
	{
        // Randomized once per activation of Start, so speeds differ across instances.
        this.speedx = speedx + Random.Range(-0.5f, 1.0f);
        controll = Controll_game.instance;
        rigid = GetComponent<Rigidbody2D>();
		// Initial facing toward the target; an exactly equal x gives -1.
		dir = target.position.x - transform.position.x > 0f ? 1 : -1;
		dirForUp = dir;
		// idAI 0 table. Any intmap not listed gets 7.1 / 1.8, and each listed value overrides both
		// numbers.
		if (idAI == 0)
		{
			if (intmap != 10 && intmap != 11 && intmap != 12 && intmap != 19 && intmap != 27 && intmap != 29 && intmap != 34 && intmap != 43 && intmap != 46 && intmap != 50 && intmap != 52 && intmap != 53 && intmap != 57 && intmap != 58 && intmap != 59)
			{
				forceJump = 7.1f;
				jumpDistance = 1.8f;
			}
			else if (intmap == 10)
			{
				forceJump = 7f;
				jumpDistance = 1.2f;
			}
			else if (intmap == 11)
			{
				forceJump = 5.5f;
				jumpDistance = 1f;
			}
			else if (intmap == 12)
			{
				forceJump = 7.1f;
				jumpDistance = 1.5f;
			}
			else if (intmap == 19)
			{
				forceJump = 7.5f;
				jumpDistance = 0.8f;
			}
			else if (intmap == 27)
			{
				forceJump = 7.3f;
				jumpDistance = 2f;
			}
			else if (intmap == 29)
			{
				forceJump = 7.5f;
				jumpDistance = 2f;
			}
			else if (intmap == 34)
			{
				forceJump = 7.5f;
				jumpDistance = 1.8f;
			}
			else if (intmap == 43)
			{
				forceJump = 5.2f;
				jumpDistance = 1f;
			}
			else if (intmap == 46)
			{
				forceJump = 7.3f;
				jumpDistance = 1.8f;
			}
			else if (intmap == 50)
			{
				forceJump = 6.9f;
				jumpDistance = 0.85f;
			}
			else if (intmap == 52)
			{
				forceJump = 6.5f;
				jumpDistance = 1f;
			}
			else if (intmap == 53)
			{
				forceJump = 8f;
				jumpDistance = 1.6f;
			}
			else if (intmap == 57)
			{
				forceJump = 8f;
				jumpDistance = 1.5f;
			}
			else if (intmap == 58)
			{
				forceJump = 7.5f;
				jumpDistance = 1.7f;
			}
			else if (intmap == 59)
			{
				forceJump = 7.2f;
				jumpDistance = 1.8f;
			}
			// Without this return, idAI 0 would fall through to the idAI 1 table below.
			return;
		}
		if (idAI != 1)
		{
			return;
		}
		// idAI 1 table, with larger impulses and a default of 12 / 2 for unlisted values.
		if (intmap != 10 && intmap != 11 && intmap != 12 && intmap != 16 && intmap != 18 && intmap != 19 && intmap != 25 && intmap != 26 && intmap != 27 && intmap != 29 && intmap != 32 && intmap != 33 && intmap != 34 && intmap != 38 && intmap != 39 && intmap != 43 && intmap != 46 && intmap != 49 && intmap != 50 && intmap != 51 && intmap != 52 && intmap != 53 && intmap != 58 && intmap != 59)
		{
			forceJump = 12f;
			jumpDistance = 2f;
		}
		else if (intmap == 10)
		{
			forceJump = 10f;
			jumpDistance = 1.5f;
		}
		else if (intmap == 11)
		{
			forceJump = 9.2f;
			jumpDistance = 1f;
		}
		else if (intmap == 12)
		{
			forceJump = 12f;
			jumpDistance = 1.5f;
		}
		else if (intmap == 16)
		{
			forceJump = 12f;
			jumpDistance = 2f;
		}
		else if (intmap == 18)
		{
			forceJump = 12.5f;
			jumpDistance = 2f;
		}
		else if (intmap == 19)
		{
			forceJump = 13f;
			jumpDistance = 2.7f;
		}
		else if (intmap == 25)
		{
			forceJump = 12.8f;
			jumpDistance = 2.3f;
		}
		else if (intmap == 26)
		{
			forceJump = 12.5f;
			jumpDistance = 1.5f;
		}
		else if (intmap == 27)
		{
			forceJump = 13f;
			jumpDistance = 1.5f;
		}
		else if (intmap == 29)
		{
			forceJump = 12.5f;
			jumpDistance = 2f;
		}
		else if (intmap == 32)
		{
			forceJump = 13f;
			jumpDistance = 2f;
		}
		else if (intmap == 33)
		{
			forceJump = 13f;
			jumpDistance = 2f;
		}
		else if (intmap == 34)
		{
			forceJump = 12.5f;
			jumpDistance = 2f;
		}
		else if (intmap == 38)
		{
			forceJump = 13f;
			jumpDistance = 2f;
		}
		else if (intmap == 39)
		{
			forceJump = 13f;
			jumpDistance = 2.2f;
		}
		else if (intmap == 43)
		{
			forceJump = 9f;
			jumpDistance = 1f;
		}
		else if (intmap == 46)
		{
			forceJump = 12.5f;
			jumpDistance = 2f;
		}
		else if (intmap == 49)
		{
			forceJump = 11f;
			jumpDistance = 1.5f;
		}
		else if (intmap == 50)
		{
			forceJump = 12f;
			jumpDistance = 0.85f;
		}
		else if (intmap == 51)
		{
			forceJump = 11f;
			jumpDistance = 1.9f;
		}
		else if (intmap == 52)
		{
			forceJump = 10.5f;
			jumpDistance = 1f;
		}
		else if (intmap == 53)
		{
			forceJump = 13f;
			jumpDistance = 1.9f;
		}
		else if (intmap == 58)
		{
			forceJump = 12f;
			jumpDistance = 2f;
		}
		else if (intmap == 59)
		{
			forceJump = 11.3f;
			jumpDistance = 1.8f;
		}
	}

	/// <summary>
	/// Only Start reads intmap, so a call after Start does not change jump tuning.
	/// </summary>
	public void map(int map)
	{
		intmap = map;
	}



    /// <summary>
    /// While true, Update returns at once and sets no velocity, so the body is left entirely to
    /// physics.
    /// </summary>
    public void checkDieAI(bool dieAI)
	{
		die = dieAI;
	}

    private void Update()
	{
		if (die)
		{
			return;
		}
		// idAI 1 with checkMove set is frozen the same way as a dead AI.
		if (idAI == 1 && checkMove)
		{
			return;
		}
		// onGround must be refreshed before the landing test and every branch below.
		IsOnGround();
		// The 0.5 travel threshold keeps the frame right after take-off, still touching ground,
		// from ending the jump at once. Every jump sets posStartJump at take-off.
		if (onGround && jumping && Vector3.Distance(transform.position, posStartJump) >= 0.5f)
		{
			jumping = false;
			// When the target has switched sides, Random.Range(0, 10) yields 0–9, so values 5–9
			// keep the old up-direction: a 50% chance.
			float tempDir = dirForUp;
			dirForUp = target.position.x - transform.position.x > 0f ? 1 : -1;
			if (tempDir != dirForUp && Random.Range(0, 10) >= 5)
			{
				dirForUp = tempDir;
			}
			dirForDown = target.position.x - transform.position.x > 0f ? 1 : -1;
            dir = target.position.x - transform.position.x > 0f ? 1 : -1;
            // Any sign pointing at a wall within 0.3 is reversed, so the AI does not land and run
            // straight into it.
            if (CheckBoxNearly(transform.position, dirForUp * transform.right))
			{
				dirForUp *= -1f;
			}
			if (CheckBoxNearly(transform.position, dirForDown * transform.right))
			{
				dirForDown *= -1;
			}
            if (CheckBoxNearly(transform.position, dir * transform.right))
            {
                dir *= -1;
            }
        }
		// A plain difference vector from the target to this body, not a squared length.
		Vector3 dstSquare = transform.position - target.transform.position;
		// Within 0.5 on both axes and grounded, horizontal motion stops while vertical velocity is
		// kept, so gravity still applies.
		if (Mathf.Abs(dstSquare.x) < 0.5f && Mathf.Abs(dstSquare.y) < 0.5f && onGround)
		{
			rigid.velocity = new Vector2(0f, rigid.velocity.y);
			return;
		}
		// Within 2 units and 1 vertically, it faces the target by the sign of the x scale and
		// attacks, or idles once the player is dead. Velocity is not touched here.
		if (dstSquare.magnitude <= 2f && Mathf.Abs(transform.position.y - target.position.y) <= 1f)
		{
            if (transform.position.x <= target.position.x)
			{
				transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			}
			else
			{
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			}
			if (!StickmanControl.instance.boolplayDie)
			{
                SpineChar.AnimationPlayerAttack();
                return;
			}
            SpineChar.AnimationPlayerIdle();
            return;
		}
		MoveDirect currentDirect = CheckDirectTarget();
		// On entering a new mode while grounded, that mode's sign is aimed at the target again; a
		// mode change in mid-air keeps the old sign.
		if (direct != MoveDirect.up && currentDirect == MoveDirect.up && !jumping)
		{
			dirForUp = target.position.x - transform.position.x > 0f ? 1 : -1;
		}
		if (direct != MoveDirect.down && currentDirect == MoveDirect.down && !jumping)
		{
			dirForDown = target.position.x - transform.position.x > 0f ? 1 : -1;
		}
		if (!jumping && ((direct != MoveDirect.right && currentDirect == MoveDirect.right) || (direct != MoveDirect.left && currentDirect == MoveDirect.left)))
        {
            dir = target.position.x - transform.position.x > 0f ? 1 : -1;
        }

		direct = currentDirect;
		// Up mode checks, in order, a box ahead, then a ledge overhead, then a hole, and runs only
		// when none applies. Every jump here spawns the jump effect.
		if (direct == MoveDirect.up)
		{
			// The x scale sign mirrors the sprite toward dirForUp.
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * dirForUp, transform.localScale.y, transform.localScale.z);
			if (onGround)
			{
				Vector3 posCheck = transform.position + transform.right * dirForUp * distanceCheckHole;
				bool checkHole = CheckHole(posCheck);
				bool checkBoxUpHead = CheckBoxUpHead(transform.position, transform.right * dirForUp);
				bool checkBoxAhead = CheckBoxAhead(transform.position, transform.right * dirForUp);
				if (!jumping)
				{
					if (checkBoxAhead)
					{
                        // CheckBoxUp from 2 above the feet finds ground 2–3 above. That, or a wall
                        // within 0.3, means the box can't be cleared, so the AI turns around
                        // instead of jumping.
                        if (CheckBoxUp(transform.position + new Vector3(0f, 2f)) || CheckBoxNearly(transform.position, dirForUp * transform.right))
                        {
                            rigid.velocity = new Vector2(0f, rigid.velocity.y);
                            dirForUp *= -1f;
                            rigid.velocity = new Vector2(speedx * dirForUp, rigid.velocity.y);
                            return;
                        }
						// Velocity is zeroed so the impulse alone sets the jump arc.
						rigid.velocity = new Vector2(0f, 0f);
						float force = 0f;
						// GetJumpDirect returns an absolute horizontal part, so it is multiplied
						// by the sign here.
						Vector2 jumpDirect = GetJumpDirect(transform.position, transform.right * dirForUp, out force);
						// The obstacle height (force) adds a third of itself to the base impulse.
						// Example: forceJump 7.1 and a box top 1.5 above the feet give 7.1 + 0.5 =
						// 7.6.
						rigid.AddForce(new Vector2(jumpDirect.x * dirForUp, jumpDirect.y).normalized * (forceJump + force / 3f), ForceMode2D.Impulse);
						posStartJump = transform.position;
						jumping = true;
                        // Takes the pooled effect effectRunjump[2], puts it at the body and calls
                        // showDell on it.
                        effjump = PoolsControll.GetObjectPool(effectRunjump[2]);
                        effjump.transform.position = this.transform.position;
                        effjump.GetComponent<scrpit_poolAll>().showDell();
                        return;
					}
					if (checkBoxUpHead)
					{
						float force = 0f;
						float distance = 0.3f;
						// Height of the ledge top above the body; GetBoxHeight gives back pos.y on
						// a miss, which makes this 0.
						float height = GetBoxHeight(transform.position, transform.right * dirForUp) - transform.position.y;
						height = Mathf.Abs(height);
						if (height > 3f)
						{
							force += 1.5f;
							distance = 0.1f;
						}
						else if (height > 2.5f)
						{
							force += 1f;
							distance = 0.15f;
						}
						else if (height > 2f)
						{
							force += 1f;
							distance = 0.2f;
						}
						// Example: height 2.4 gives distance 0.12 and force 1.2. The normalized
						// direction (0.12·sign, 1) is nearly vertical, and the impulse is
						// forceJump + 1.2.
						distance = height / 20f;
						force = height / 2f;
						rigid.velocity = new Vector2(0f, 0f);
						rigid.AddForce(new Vector2(distance * dirForUp, 1f).normalized * (forceJump + force), ForceMode2D.Impulse);
						posStartJump = transform.position;
						jumping = true;
                        effjump = PoolsControll.GetObjectPool(effectRunjump[2]);
                        effjump.transform.position = this.transform.position;
                        effjump.GetComponent<scrpit_poolAll>().showDell();
                        return;
					}
					if (checkHole)
					{
						rigid.velocity = new Vector2(0f, 0f);
						// Hole jump: horizontal 2 against GetJumpForceY's vertical part. On plain
						// ground (3) the direction is (2, 3)/3.61 ≈ (0.55, 0.83) times forceJump.
						float jumpForceY = GetJumpForceY((int)dirForUp);
                        posStartJump = transform.position;
                        rigid.AddForce(new Vector2(2f * dirForUp, jumpForceY).normalized * forceJump, ForceMode2D.Impulse);
                        jumping = true;
                        effjump = PoolsControll.GetObjectPool(effectRunjump[2]);
                        effjump.transform.position = this.transform.position;
                        effjump.GetComponent<scrpit_poolAll>().showDell();
                        return;
                    }
				}
				// Sets velocity to transform.right scaled by speed and sign; the vertical part
				// comes from transform.right (0 when unrotated), so fall speed is reset each
				// grounded frame.
				SpineChar.AnimationPlayerRun();
				rigid.velocity = transform.right * speedx * dirForUp;
			}
			else if (CheckBoxNearly(transform.position, dirForUp * transform.right))
			{
				rigid.velocity = new Vector2(0f, rigid.velocity.y);
				dirForUp *= -1f;
				rigid.velocity = new Vector2(speedx * dirForUp, rigid.velocity.y);
                return;
            }
			// Reached both after running and when airborne without a wall: a `boder` collider
			// within 1 unit reverses the direction.
			if (CannotMove(transform.position, transform.right * dirForUp))
			{
				rigid.velocity = new Vector2(0f, rigid.velocity.y);
				dirForUp *= -1f;
				rigid.velocity = new Vector2(speedx * dirForUp, rigid.velocity.y);
			}
		}
		else if (direct == MoveDirect.down)
		{
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * dirForDown, transform.localScale.y, transform.localScale.z);
			if (onGround)
			{
				Vector3 posCheck = transform.position + transform.right * dirForDown * distanceCheckHole;
				bool checkHole = CheckHole(posCheck);
				CheckBoxUpHead(transform.position, transform.right * dirForDown);
				bool checkBoxAhead = CheckBoxAhead(transform.position, transform.right * dirForDown);
				if (!jumping)
				{
					if (checkHole)
					{
						rigid.velocity = new Vector2(0f, 0f);
						float jumpForceY = GetJumpForceY(dirForDown);
                        posStartJump = transform.position;
                        // With a box beyond the gap the arc uses horizontal 2 at full force.
                        // Otherwise it uses horizontal 3 at 0.8 force. Example: vertical 3 gives a
                        // 45° arc of 0.8·forceJump.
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
                        effjump.transform.position = this.transform.position;
                        effjump.GetComponent<scrpit_poolAll>().showDell();
                        return;
                    }
					if (checkBoxAhead)
					{
                        if (CheckBoxUp(transform.position + new Vector3(0f, 2f)) || CheckBoxNearly(transform.position, dirForDown * transform.right))
                        {
                            rigid.velocity = new Vector2(0f, rigid.velocity.y);
                            dirForDown *= -1;
                            rigid.velocity = new Vector2(speedx * dirForDown, rigid.velocity.y);
                            return;
                        }
						rigid.velocity = new Vector2(0f, 0f);
						float force = 0f;
						Vector2 jumpDirect = GetJumpDirect(transform.position, transform.right * dirForDown, out force);
						rigid.AddForce(new Vector2(jumpDirect.x * dirForDown, jumpDirect.y).normalized * (forceJump + force / 3f), ForceMode2D.Impulse);
						posStartJump = transform.position;
						jumping = true;
						return;
					}
				}
				SpineChar.AnimationPlayerRun();
				rigid.velocity = transform.right * speedx * dirForDown;
			}
			else if (CheckBoxNearly(transform.position, dirForDown * transform.right))
			{
				rigid.velocity = new Vector2(0f, rigid.velocity.y);
				dirForDown *= -1;
				rigid.velocity = new Vector2(speedx * dirForDown, rigid.velocity.y);
                return;
            }
			if (CannotMove(transform.position, transform.right * dirForDown))
			{
				rigid.velocity = new Vector2(0f, rigid.velocity.y);
				dirForDown *= -1;
				rigid.velocity = new Vector2(speedx * dirForDown, rigid.velocity.y);
			}
		}
		else if (direct == MoveDirect.left || direct == MoveDirect.right)
		{
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * dir, transform.localScale.y, transform.localScale.z);
			if (onGround)
			{
				Vector3 posCheck = transform.position + transform.right * dir * distanceCheckHole;
				bool checkHole = CheckHole(posCheck);
				bool checkBoxAhead = CheckBoxAhead(transform.position, transform.right * dir);
				if (!jumping)
				{
					if (checkBoxAhead)
					{
                        if (CheckBoxUp(transform.position + new Vector3(0f, 2f)) || CheckBoxNearly(transform.position, dir * transform.right))
                        {
                            rigid.velocity = new Vector2(0f, rigid.velocity.y);
                            dir *= -1;
                            rigid.velocity = new Vector2(speedx * dir, rigid.velocity.y);
                            return;
                        }
						rigid.velocity = new Vector2(0f, 0f);
						float force = 0f;
						Vector2 jumpDirect = GetJumpDirect(transform.position, transform.right * dir, out force);
						rigid.AddForce(new Vector2(jumpDirect.x * dir, jumpDirect.y).normalized * (forceJump + force / 3f), ForceMode2D.Impulse);
						posStartJump = transform.position;
						jumping = true;
						return;
					}
					if (checkHole)
					{
						rigid.velocity = new Vector2(0f, 0f);
						float jumpForceY = GetJumpForceY(dir);
                        posStartJump = transform.position;
                        rigid.AddForce(new Vector2(2 * dir, jumpForceY).normalized * forceJump, ForceMode2D.Impulse);
                        jumping = true;
                        return;
					}
				}
				SpineChar.AnimationPlayerRun();
				rigid.velocity = transform.right * speedx * dir;
			}
			else if (CheckBoxNearly(transform.position, dir * transform.right))
			{
				rigid.velocity = new Vector2(0f, rigid.velocity.y);
				dir *= -1;
				rigid.velocity = new Vector2(speedx * dir, rigid.velocity.y);
                return;
            }
			if (CannotMove(transform.position, transform.right * dir))
			{
				rigid.velocity = new Vector2(0f, rigid.velocity.y);
				dir *= -1;
				rigid.velocity = new Vector2(speedx * dir, rigid.velocity.y);
			}
		}
	}

	/// <summary>
	/// Launch velocity to reach a point in a given time under a gravity of 19.6 downward: v = (Δ −
	/// ½·g·t²)/t. Example: Δ = (4, 0) and t = 1 give (4, 9.8).
	/// </summary>
	public Vector2 SetVelocityToJump(Vector3 goToJumpTo, float timeToJump)
    {
        Vector3 Gra = 9.8f * 2 * Vector3.down;

        return (goToJumpTo - transform.position - Mathf.Pow(timeToJump, 2) * 0.5f * Gra) / timeToJump;
    }

    /// <summary>
    /// Launch velocity derived from bulletVy and bulletDownVelocity. The rise time is vY/g, and the
    /// fall time is sqrt(2·h/g). vx is the horizontal gap divided by the total time. A negative
    /// value under a square root gives NaN.
    /// </summary>
    private Vector2 calculatorVelocity(Vector2 position, Vector2 target)
    {
        var deltaY = position.y - target.y;
        var velocityY = Mathf.Sqrt((bulletVy - deltaY) * 2 * bulletDownVelocity);
        var timeForUp = Mathf.Abs(velocityY / bulletDownVelocity);
        var timeForDown = Mathf.Sqrt(Mathf.Abs(2 * (bulletVy + deltaY) / Mathf.Abs(bulletDownVelocity)));
        var velocityX = Mathf.Abs(target.x - position.x) / (timeForUp + timeForDown);
        return new Vector2(velocityX, velocityY);
    }

    /// <summary>
    /// A zero-length CircleCast of radius 0.1 works as an overlap test: any `ground` collider
    /// touching that circle around the transform position counts.
    /// </summary>
    private bool IsOnGround()
	{
		if (Physics2D.CircleCast(transform.position, 0.1f, Vector2.zero, 0f, ground).transform)
		{
			onGround = true;
			return onGround;
		}
		onGround = false;
		return onGround;
	}

	/// <summary>
	/// A 1.5 vertical band is tested first, so height decides before side. Example: a target 2
	/// above is up whatever its x; an equal x gives left.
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
	/// True when the ground 0.4 below the body and below pos is the same collider; two misses
	/// compare null to null and also give true.
	/// </summary>
	private bool IsSameGround(Vector2 pos)
	{
		RaycastHit2D raycastHit2D = Physics2D.Raycast(transform.position, Vector2.down, 0.4f, ground);
		return raycastHit2D.transform == Physics2D.Raycast(pos, Vector2.down, 0.4f, ground).transform;
	}

	/// <summary>
	/// True when nothing on `ground` lies within holdDistance below pos.
	/// </summary>
	private bool CheckHole(Vector3 pos)
    {
        return !Physics2D.Raycast(pos, Vector3.down, holdDistance, ground);
    }
	
	/// <summary>
	/// Two probes from 0.25 above the feet. First, a 1.75 upward ray placed jumpDistance ahead;
	/// then a horizontal ray jumpDistance long. Hits tagged "chain" don't count, and a chain hit on
	/// the first probe still lets the second run.
	/// </summary>
	private bool CheckBoxAhead(Vector3 pos, Vector3 dir)
    {
        pos += new Vector3(0, 0.25f);
		var raycastHit2D = Physics2D.Raycast(pos + dir * jumpDistance, Vector2.up, 1.75f, ground);
        if (raycastHit2D.transform != null && raycastHit2D.transform.tag != "chain")
        {
            return true;
        }

        raycastHit2D = Physics2D.Raycast(pos, dir, jumpDistance, ground);
        if (raycastHit2D.transform != null && raycastHit2D.transform.tag != "chain")
        {
            return true;
        }

        return false;
	}

    /// <summary>
    /// A longer horizontal probe (3 units) used by GetJumpForceY to see whether there is ground
    /// beyond a gap.
    /// </summary>
    private bool CheckBoxCross(Vector3 pos, Vector3 dir)
    {
        pos += new Vector3(0, 0.25f);
        return Physics2D.Raycast(pos, dir, 3.0f, ground);
    }

    /// <summary>
    /// Touch test for a wall: a 0.3 ray from 0.5 above pos, used by every direction flip.
    /// </summary>
    private bool CheckBoxNearly(Vector3 pos, Vector3 dir)
    {
        return Physics2D.Raycast(pos + new Vector3(0, 0.5f), dir, 0.3f, ground);
    }

    /// <summary>
    /// Detects a ledge. With the defaults, nothing lies 2–3 above the feet straight up, but ground
    /// lies 2–3 above at a point 1 unit ahead.
    /// </summary>
    private bool CheckBoxUpHead(Vector3 pos, Vector3 dir)
    {
        pos += new Vector3(0, 2.0f);
        return !Physics2D.Raycast(pos, Vector3.up, distanceCheckUper, ground) && Physics2D.Raycast(pos + dir * distanceCheckUper, Vector3.up, distanceCheckUper, ground);
    }

    /// <summary>
    /// World y of the top of the hit collider. For a box it is half the height plus offset.y plus
    /// the transform y, with scale not applied: size.y 1, offset 0, y 3 gives 3.5.
    /// </summary>
    private float GetBoxHeight(Vector3 pos, Vector3 dir)
    {
        var raycastHit2D = Physics2D.Raycast(pos + Vector3.up * 1.7f + dir * distanceCheckUper, Vector3.up, distanceCheckUper, ground);
        if (raycastHit2D.collider != null && raycastHit2D.transform.GetComponent<BoxCollider2D>() != null)
        {
            return raycastHit2D.collider.gameObject.GetComponent<BoxCollider2D>().size.y / 2 + raycastHit2D.transform.position.y + raycastHit2D.collider.gameObject.GetComponent<BoxCollider2D>().offset.y;
        }
        if (raycastHit2D.collider != null && raycastHit2D.transform.GetComponent<CircleCollider2D>() != null)
        {
            float radius = raycastHit2D.collider.gameObject.GetComponent<CircleCollider2D>().radius;
            return radius + raycastHit2D.transform.position.y + raycastHit2D.collider.gameObject.GetComponent<CircleCollider2D>().offset.y;
        }

        // No hit, or an unsupported collider: the height above pos is taken as 0.
        return pos.y;
    }

    /// <summary>
    /// Aim vector for a box jump. x is the horizontal gap to the hit point / 10, and y is the
    /// obstacle top above the body / 3. Example: gap 1.5 and top 1.2 give (0.15, 0.4). A miss gives
    /// (0, 10), straight up.
    /// </summary>
    private Vector2 GetJumpDirect(Vector3 pos, Vector3 dir, out float force)
    {
        pos += new Vector3(0, 0.25f);
        force = 0;
        var raycastHit2D = Physics2D.Raycast(pos + dir * jumpDistance, Vector2.up, 1.75f, ground);
        if (raycastHit2D.transform == null)
        {
            // The upward probe ahead missed, so it falls back to a horizontal ray for an obstacle
            // closer than jumpDistance.
            raycastHit2D = Physics2D.Raycast(pos, dir, jumpDistance, ground);
        }

        if (raycastHit2D.transform != null)
        {
            var trans = raycastHit2D.transform;
            if (trans.gameObject.GetComponent<BoxCollider2D>() != null)
            {
                Vector2 size = trans.gameObject.GetComponent<BoxCollider2D>().size;
                Vector2 offset = trans.gameObject.GetComponent<BoxCollider2D>().offset;
                float distance = Mathf.Abs(raycastHit2D.point.x - transform.position.x) / 10f;
                float height = (size.y / 2 + offset.y + trans.position.y - transform.position.y) / 3f;
                // Only the box branch sets force, to the full top height; circle and child hits
                // leave it at 0, so they get no extra impulse.
                force = size.y / 2 + offset.y + trans.position.y - transform.position.y;
                return new Vector2(distance, height);
            }
            if (trans.gameObject.GetComponent<CircleCollider2D>() != null)
            {
                float radius = trans.gameObject.GetComponent<CircleCollider2D>().radius;
                Vector2 offset = trans.gameObject.GetComponent<CircleCollider2D>().offset;
                float distance = Mathf.Abs(raycastHit2D.point.x - transform.position.x) / 10f;
                float height = (radius + offset.y + trans.position.y - transform.position.y) / 3f;
                return new Vector2(distance, height);
            }
            // Fallback for a compound object: it reads the first child's box.
            if (trans.childCount > 0 && trans.transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>() != null)
            {
                BoxCollider2D collider = trans.transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>();
                Vector2 size = collider.size;
                Vector2 offset = collider.offset;
                float distance = Mathf.Abs(raycastHit2D.point.x - transform.position.x) / 10f;
                float height = (size.y / 2 + offset.y + trans.position.y - transform.position.y) / 3f;
                height = Mathf.Abs(height);
                return new Vector2(distance, height);
            }
        }

        return new Vector2(0, 10);
    }

    /// <summary>
    /// Same aim rules without the force output and without the horizontal fallback ray; for boxes
    /// the gap is divided by 20 instead of 10.
    /// </summary>
    private Vector2 GetJumpDirect(Vector3 pos, Vector3 dir)
    {
        pos += new Vector3(0, 0.25f);
        var raycastHit2D = Physics2D.Raycast(pos + dir * jumpDistance, Vector2.up, 1.75f, ground);
        if (raycastHit2D.transform != null)
        {
            var trans = raycastHit2D.transform;
            if (trans.gameObject.GetComponent<BoxCollider2D>() != null)
            {
                Vector2 size = trans.gameObject.GetComponent<BoxCollider2D>().size;
                Vector2 offset = trans.gameObject.GetComponent<BoxCollider2D>().offset;
                float distance = Mathf.Abs(raycastHit2D.point.x - transform.position.x) / 20f;
                float height = (size.y / 2 + offset.y + trans.position.y - transform.position.y) / 3f;
                return new Vector2(distance, height);
            }
            if (trans.gameObject.GetComponent<CircleCollider2D>() != null)
            {
                float radius = trans.gameObject.GetComponent<CircleCollider2D>().radius;
                Vector2 offset = trans.gameObject.GetComponent<CircleCollider2D>().offset;
                float distance = Mathf.Abs(raycastHit2D.point.x - transform.position.x) / 10f;
                float height = (radius + offset.y + trans.position.y - transform.position.y) / 3f;
                return new Vector2(distance, height);
            }
            if (trans.childCount > 0 && trans.transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>() != null)
            {
                BoxCollider2D collider = trans.transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>();
                Vector2 size = collider.size;
                Vector2 offset = collider.offset;
                float distance = Mathf.Abs(raycastHit2D.point.x - transform.position.x) / 10f;
                float height = (size.y / 2 + offset.y + trans.position.y - transform.position.y) / 3f;
                height = Mathf.Abs(height);
                return new Vector2(distance, height);
            }
        }

        return new Vector2(0, 10);
    }

    /// <summary>
    /// One-unit upward ray from pos; callers pass the feet plus 2, so it finds ground 2–3 above
    /// them.
    /// </summary>
    private bool CheckBoxUp(Vector3 pos)
    {
        return Physics2D.Raycast(pos, Vector3.up, 1f, ground);
    }

    /// <summary>
    /// True when a collider on the `boder` layer lies within 1 unit along dir.
    /// </summary>
    private bool CannotMove(Vector3 pos, Vector3 dir)
    {
        if (Physics2D.Raycast(pos, dir, 1f, boder))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Vertical part for hole jumps. It is 10 over a collider tagged TAG_SPUPER and 9.5 when ground
    /// lies within 3 ahead. It is 3 for other ground below and 5 with none within holdDistance.
    /// </summary>
    private float GetJumpForceY(int dir = 1)
    {
        var raycastHit2D = Physics2D.Raycast(transform.position, Vector3.down, holdDistance, ground);
        if (raycastHit2D.collider != null)
        {
            if (raycastHit2D.collider.tag == "TAG_SPUPER")
            {
                return 10;
            }

            if (CheckBoxCross(transform.position, transform.right * dir))
            {
                return 9.5f;
            }

            return 3;
        }
        return 5;
    }

    /// <summary>
    /// Spawns the effect effectRunjump[1] at the body, but only while not jumping.
    /// </summary>
    public void showrun()
    {
        if (!jumping)
        {

            effjump = PoolsControll.GetObjectPool(effectRunjump[1]);
            effjump.transform.position = this.transform .position;
            effjump.GetComponent<scrpit_poolAll>().showDell();
        }
    }
}
