/*
 * Drives the player character. It reads movement, jump and aim input, aims and places the gun, and
 * fires either through Gun_online or a laser object. It also tracks ammo with timed reloads and
 * handles health, regeneration, death and revival. Start derives the weapon, HP and ammo from
 * PlayerPrefs and loading_shop stats and starts a once-per-second regen coroutine. Update then
 * does input, firing and reload progress, while FixedUpdate moves the body and picks run or idle
 * animation. Weapon 2 drains ammo by firing time in timeSHot; other weapons spend shots when
 * another script calls addShot or useShot.
 */
using SimpleInputNamespace;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StickmanControl : MonoBehaviour
{
    public static StickmanControl instance;

    public string horizontalAxis = "Horizontal";
    public string verticalAxis = "Vertical";
    public string jumpButton = "Jump";

    public string horizontalAxisGun = "Horizontal2";
    public string verticalAxisGun = "Vertical2";

    private float inputHorizontal;
    private float inputVertical;

    /// <summary>
    /// Facing sign, 1 for right and -1 for left. It is set from the horizontal part of the aim and
    /// mirrors the gun angles and the reload bar.
    /// </summary>
    private int dir = 1;
    /// <summary>
    /// Horizontal sign of the double-tap jump force, taken from whichever jump button was pressed
    /// last.
    /// </summary>
    private int dirjump = 1;
    public bool boolplayDie = false;
    private Rigidbody2D m_rigidbody;

    /// <summary>
    /// Static, so the value outlives this instance. Start refills it only when it is zero or less.
    /// </summary>
    public static float HP;
    /// <summary>
    /// Maximum HP. It is the denominator for the health bar scale and the ceiling for regeneration.
    /// </summary>
    private float HP_Old;

    private float MovementSpeed;

    /// <summary>
    /// Weapon index, read from PlayerPrefs "trueVK" plus one, so a stored 0 gives weapon 1. The
    /// value 2 selects the laser path everywhere in this class.
    /// </summary>
    public int loatSung;
    private int idthaydan;

    [SerializeField] private Transform ImgHP = null;
    [SerializeField] private GameObject ObjTimeShot = null;
    [SerializeField] private GameObject ObjTimeShotBlack = null;
    [SerializeField] private Transform ImgShot = null;
    [SerializeField] private Transform HPparend = null;
    [SerializeField] private Transform Thaydanparend = null;
    public SkeletonAnimationController SpineChar;
    public Spine.Unity.SkeletonAnimation anim_char;

    private float inputHorizontalGun;
    private float inputVerticalGun;

    public Transform GunObj;
    public Transform centerBody;

    /// <summary>
    /// Reload duration in seconds, set per weapon in SetupGun.
    /// </summary>
    private float time_replace_bullets;
    /// <summary>
    /// Seconds of continuous laser firing, accumulated until one full second costs one unit of
    /// ammo.
    /// </summary>
    private float timegunlaze;
    private float timeresetBullet;
    /// <summary>
    /// Bar scale gained per second of reloading.
    /// </summary>
    private float timeresetBulletOld;
    private bool replaceBullet;
    private bool thaydan;
    /// <summary>
    /// Current capacity. The laser lowers it directly; resetBullet and retunrChar restore it from
    /// countBulletOld.
    /// </summary>
    private int countBullet;
    /// <summary>
    /// Shots spent since the last reload. Remaining ammo is countBullet minus this.
    /// </summary>
    private int countBulleted;
    private int countBulletOld;
    /// <summary>
    /// Last facing for which huongHP ran, true for right. It makes huongHP run only when dir flips.
    /// </summary>
    private bool checkHuongHP;
    /// <summary>
    /// Set when the shot animation starts, and cleared when aiming goes idle, so the animation is
    /// not restarted every frame.
    /// </summary>
    private bool SpineShot;


    /// <summary>
    /// Time of the last jump-button press made on the ground, used for double-tap detection.
    /// </summary>
    private float _doubleTapTimeD;

    public LayerMask grouGB;

    public bool isOnGround;
    bool isJumping;
    private bool wasInAir;
    public GameObject[] hethongvukhi;
    public Transform Endgun5;
    public Transform EndPowgun5;
    public Scrpit_gun Gun_online;

    private int intdie;

    public Transform Joy1;
    public Transform Joychid;

    private int timeHP;
    private Scrpit_Coin controlCoin;
    private Controll_game control;

    public GameObject spawnPointsLZ;

    public GameObject[] effectRunjump;
    private GameObject effjump;
    public bool gamewin;

    public bool checkbgsos;
    public Animator isAnim;

    // Joystick
    public GameObject[] Objjoystick;
    public GameObject[] ObjjoystickChide;
    /// <summary>
    /// Control scheme. At 0, movement comes from AxisInputUI and aiming from touch; other values
    /// read SimpleInput axes.
    /// </summary>
    private int intjoy;

    [SerializeField] private Text Txt_SlDan;
    [SerializeField] private Text Txt_danall;
    [SerializeField] private Text Txt_danString; 
    [SerializeField] private GameObject[] tringDan;

    private Vector3 mirrorAngles;
    private Vector3 gunAngles;

    private bool checkSsoundLZ;
    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        loatSung = PlayerPrefs.GetInt("trueVK") + 1;
        SpineChar.idAnim = loatSung;
        idthaydan = loatSung;
        if (anim_char == null)
            return;
        anim_char.state.Event += HandleEvent;
        m_rigidbody = GetComponent<Rigidbody2D>();
        // Refills HP only on a fresh start. A positive HP carried over in the static field is
        // kept, while the maximum below is always recomputed.
        if (HP <= 0)
        {
            HP = (loading_shop.HPCB_CharPlay + (int)(loading_shop.lv_CharPlay * loading_shop.HpUp_CharPlay));
        }
        HP_Old = (loading_shop.HPCB_CharPlay + (int)(loading_shop.lv_CharPlay * loading_shop.HpUp_CharPlay));
        // The health bar scale is HP over maximum, so 75 of 100 gives an x scale of 0.75.
        ImgHP.localScale = new Vector3(HP / HP_Old, 1, 1);

        //set default movement speed
        GunObj.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        MovementSpeed = 5f;
        SetupGun();
        // Regeneration reschedules itself, so one start keeps it running for the object's
        // lifetime.
        StartCoroutine(timeRunHP(1f));
        controlCoin = Scrpit_Coin.instance;
        control = Controll_game.instance;
        showJoy(0);
    }

    /// <summary>
    /// a must be a valid index into both Objjoystick and ObjjoystickChide. Joy1 and Joychid are
    /// later compared to decide whether the knob is pushed.
    /// </summary>
    public void showJoy(int a)
    {
        Joy1 = Objjoystick[a].transform;
        Joychid = ObjjoystickChide[a].transform;
        intjoy = a;
    }

    void SetupGun()
    {
        // tringDan[1] is the laser's ammo display and tringDan[0] serves every other weapon.
        if(loatSung != 2)
        {
            tringDan[0].SetActive(true);
        }
        else
        {
            tringDan[1].SetActive(true);
        }
        // A weapon index outside 1 to 12 leaves the reload duration at 0. Then the reload finishes
        // on its first frame, and 3 divided by 0 makes the bar factor infinite.
        switch (loatSung)
        {
            case 1:
                time_replace_bullets = 2f;
                break;
            case 2:
                time_replace_bullets = 2f;
                break;
            case 3:
                time_replace_bullets = 4f;
                break;
            case 4:
                time_replace_bullets = 4f;
                break;
            case 5:
                time_replace_bullets = 3f;
                break;
            case 6:
                time_replace_bullets = 2f;
                break;
            case 7:
                time_replace_bullets = 6f;
                break;
            case 8:
                time_replace_bullets = 3f;
                break;
            case 9:
                time_replace_bullets = 2f;
                break;
            case 10:
                time_replace_bullets = 2f;
                break;
            case 11:
                time_replace_bullets = 2f;
                break;
            case 12:
                time_replace_bullets = 2f;
                break;
        }
        // Capacity is the base count plus the truncated level bonus. For example, base 10, level 3
        // and 1.5 per level give 10 + (int)4.5 = 14.
        countBullet = (loading_shop.SLCB_GunPlay + (int)(loading_shop.lv_GunPlay * loading_shop.sldanUp_GunPlay));
        countBulletOld = countBullet;
        // The bar reaches x scale 3 exactly when the reload ends. A 2-second reload grows it by
        // 1.5 per second.
        timeresetBulletOld = (3f / time_replace_bullets);
        Txt_SlDan.text = Txt_danall.text = countBullet.ToString();
    }
    /// <summary>
    /// Fires only while shots remain. For the non-laser weapons the counter is advanced elsewhere,
    /// through addShot or useShot, so the equality check below only sees shots spent before this
    /// call.
    /// </summary>
    void shotgun()
    {
        // At entry at least one shot remains. The laser branch ignores countBulleted and drains
        // countBullet over time instead.
        if (countBulleted < countBullet)
        {
            CameraShake.instance.Shake();

            if(loatSung != 2)
            {
                // Passes the facing so the weapon script can fire to the correct side.
                Gun_online.add_danThuThanh(dir);
                // spine
                if (!SpineShot)
                {
                    SpineShot = true;
                    SpineChar.AnimationPlayerShot();
                }

                if (countBulleted == countBullet)
                {
                    replaceBullet = true;
                    ObjTimeShot.gameObject.SetActive(true);
                    ObjTimeShotBlack.gameObject.SetActive(true);
                }
            }
            else
            {
                // là sung laser
                Vector3 tang = GunObj.transform.position - centerBody.transform.position;
                hethongvukhi[4].transform.rotation= Quaternion.LookRotation(Vector3.forward, tang * dir);
                hethongvukhi[4].transform.Rotate(0, 0, 90);
                hethongvukhi[4].SetActive(true);
                // Starts the looping laser sound once. The flag is cleared wherever the beam is
                // switched off.
                if (!checkSsoundLZ)
                {
                    checkSsoundLZ = true;
                    controll_sound.Play2DLoop(2, true);

                }
                timeSHot();
            }
        }
    }
    /// <summary>
    /// Spends one shot and shows the remainder. Unlike useShot it does not compare against capacity
    /// first.
    /// </summary>
    public void addShot()
    {
        countBulleted++;
        Txt_SlDan.text = (countBullet - countBulleted).ToString();
    }
    /// <summary>
    /// Only refreshes the remaining-ammo text.
    /// </summary>
    public void addShots()
    {
        Txt_SlDan.text = (countBullet - countBulleted).ToString();
    }

    /// <summary>
    /// Returns the new spent count, or 0 when empty, so 0 means no shot was allowed. With capacity
    /// 3, successive calls return 1, 2, 3, then 0.
    /// </summary>
    public int useShot()
    {
        if (countBulleted < countBullet)
        {
            countBulleted++;
            return countBulleted;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Starts a reload once every shot is spent. Update then advances it through resetBullet each
    /// frame.
    /// </summary>
    public void resetbulletGun()
    {
        if (countBulleted >= countBullet)
        {
            replaceBullet = true;
            ObjTimeShot.gameObject.SetActive(true);
            ObjTimeShotBlack.gameObject.SetActive(true);
        }
    }

    // zt dan lazer
    void timeSHot()
    {
        timegunlaze += Time.deltaTime;
        if(timegunlaze >= 1f)
        {
            countBullet -= 1;
            Txt_SlDan.text = countBullet.ToString();
            timegunlaze = 0;
            if (countBullet <= 0)
            {
                replaceBullet = true;
                ObjTimeShot.gameObject.SetActive(true);
                ObjTimeShotBlack.gameObject.SetActive(true);

                hethongvukhi[4].SetActive(false);
                EndPowgun5.localPosition = Vector3.zero;
                Endgun5.GetComponent<LineRenderer>().positionCount = 0;
                controll_sound.Play2DLoop(2, false);
                checkSsoundLZ = false;
            }
        }
    }

    /// <summary>
    /// Advances the reload by one frame. The thaydan flag makes the reload animation start once per
    /// reload. When the duration is reached, the spent count is cleared and the capacity is
    /// restored.
    /// </summary>
    void resetBullet()
    {
        timeresetBullet += Time.deltaTime;
        ImgShot.localScale = new Vector2(timeresetBullet * timeresetBulletOld, 0.3f);
        if (!thaydan)
        {
            thaydan = true;
            SpineChar.reload(idthaydan);
        }
        if (timeresetBullet >= time_replace_bullets)
        {
            ObjTimeShot.gameObject.SetActive(false);
            ObjTimeShotBlack.gameObject.SetActive(false);
            replaceBullet = false;
            countBulleted = 0;
            timeresetBullet = 0;
            countBullet = countBulletOld;

            Txt_SlDan.text = countBullet.ToString();
            thaydan = false;
        }
    }

    void huongHP()
    {
        // x becomes -|x| times dir, so it is negative facing right and positive facing left. y is
        // forced to 1.
        Thaydanparend.transform.localScale = new Vector2(-Mathf.Abs(Thaydanparend.transform.localScale.x) * dir, 1);
    }

    void Update()
    {
        if (!boolplayDie)
        {
            // Scheme 0 takes movement from AxisInputUI, and other schemes from the SimpleInput
            // axis.
            if(intjoy == 0)
            {
                inputHorizontal = AxisInputUI.axis1;
            }
            else
            {
                inputHorizontal = SimpleInput.GetAxis(horizontalAxis);;
            }
            
            inputVertical = SimpleInput.GetAxis(verticalAxis);
            // isJumping blocks a new jump until ddd clears it 0.4 seconds later, even if the body
            // lands sooner.
            if (inputVertical > 0.5f && IsGrounded() && !isJumping)
            {
                isJumping = true;
                m_rigidbody.AddForce(new Vector3(0, 700, 0));
                SpineChar.AnimationPlayerJumpStart();
                // ddd is named as a string, so renaming that method breaks this call silently.
                Invoke("ddd",0.4f);

                effjump = PoolsControll.GetObjectPool(effectRunjump[2]);
                effjump.transform.position = transform.position;
                effjump.GetComponent<scrpit_poolAll>().showDell();
            }

            inputHorizontalGun = SimpleInput.GetAxis(horizontalAxisGun);
            inputVerticalGun = SimpleInput.GetAxis(verticalAxisGun);
            if (intjoy == 0)
            {
                // In touch mode the touch count stands in for the horizontal axis. Any finger on
                // screen makes the aim check below pass.
                inputHorizontalGun = Input.touchCount;
            }

            if (inputVerticalGun != 0 || inputHorizontalGun != 0)
            {
                if(intjoy == 0)
                {
                    // The touch point's z is zeroed so the aim direction stays in the 2D plane.
                    Vector3 touch = TouchDetect.GetPos();
                    touch.z = 0;
                    Quaternion q = Quaternion.LookRotation(Vector3.forward, touch - centerBody.transform.position);
                    gunAngles = q.eulerAngles;
                    mirrorAngles = q.eulerAngles;
                    // Aiming straight right from the body gives a LookRotation z of 270. With dir
                    // 1, adding 90 gives 360, so the gun's x axis points right.
                    if (dir == -1)
                    {
                        gunAngles.z += 90;
                        gunAngles.z *= -1;
                        mirrorAngles.z *= -1;
                        if (checkHuongHP)
                        {
                            checkHuongHP = false;
                            huongHP();
                        }
                    }
                    else if (dir == 1)
                    {
                        gunAngles.z += 90;
                        mirrorAngles.z += 180;
                        if (!checkHuongHP)
                        {
                            checkHuongHP = true;
                            huongHP();
                        }
                    }
                    GunObj.rotation = Quaternion.Euler(gunAngles);

                    Vector3 vectorToTarget = (touch - centerBody.transform.position);
                    // Places the gun one unit from centerBody along the aim direction.
                    Vector3 gunPosition = centerBody.transform.position + vectorToTarget.normalized;
                    GunObj.transform.position = gunPosition;
                    // Facing follows the x sign of the aim vector; an x of exactly 0 keeps the
                    // current facing.
                    inputHorizontalGun = vectorToTarget.x;
                    if (Mathf.Abs(inputHorizontalGun) > 0f)
                    {
                        if (inputHorizontalGun > 0f)
                        {
                            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                            dir = 1;
                        }
                        else if (inputHorizontalGun < 0f)
                        {
                            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                            dir = -1;
                        }
                    }

                    // Fires only while the joystick knob is at least 0.1 units from its base.
                    // Otherwise the character idles and the shot animation is allowed to restart.
                    if ((Joy1.position - Joychid.position).magnitude >= 0.1f)
                    {

                        if (!boolplayDie && !gamewin)
                        {
                            shotgun();
                        }


                    }
                    else
                    {
                        SpineChar.AnimationPlayerIdle();
                        SpineShot = false;
                    }
                }
                else
                {
                    // Stick mode builds the up vector directly from the axes, with the horizontal
                    // term mirrored by dir.
                    Quaternion q = Quaternion.LookRotation(Vector3.forward, new Vector2(inputVerticalGun, -inputHorizontalGun * dir));
                    gunAngles = q.eulerAngles;
                    mirrorAngles = q.eulerAngles;
                    if (dir == -1)
                    {
                        gunAngles.z += 90;
                        gunAngles.z *= -1;
                        mirrorAngles.z *= -1;
                        if (checkHuongHP)
                        {
                            checkHuongHP = false;
                            huongHP();
                        }
                    }
                    else if (dir == 1)
                    {
                        gunAngles.z += 90;
                        mirrorAngles.z += 180;
                        if (!checkHuongHP)
                        {
                            checkHuongHP = true;
                            huongHP();
                        }
                    }
                    GunObj.rotation = Quaternion.Euler(gunAngles);


                    Vector3 vectorToTarget = new Vector2(inputHorizontalGun, inputVerticalGun);
                    // Normalizing cancels the deltaTime factor, so the gun sits one unit from
                    // centerBody along the stick.
                    Vector3 gunPosition = centerBody.transform.position + (vectorToTarget * Time.deltaTime).normalized;
                    GunObj.transform.position = gunPosition;

                    if (Mathf.Abs(inputHorizontalGun) > 0f)
                    {
                        if (inputHorizontalGun > 0f)
                        {
                            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                            dir = 1;
                        }
                        else if (inputHorizontalGun < 0f)
                        {
                            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                            dir = -1;
                        }
                    }

                    if ((Joy1.position - Joychid.position).magnitude >= 0.1f)
                    {

                        if (!boolplayDie && !gamewin)
                        {
                            shotgun();
                        }


                    }
                    else
                    {
                        SpineChar.AnimationPlayerIdle();
                        SpineShot = false;
                    }
                }
            }
            // The laser is turned off once both aim axes read zero, so the beam does not keep
            // drawing after input stops.
            if(inputVerticalGun == 0 && inputHorizontalGun == 0)
            {
                // Only the laser needs switching off here, because the other weapons fire one shot
                // per call.
                if(loatSung == 2)
                {
                    hethongvukhi[4].SetActive(false);
                    controll_sound.Play2DLoop(2, false);
                    checkSsoundLZ = false;
                    EndPowgun5.localPosition = Vector3.zero;
                    Endgun5.GetComponent<LineRenderer>().positionCount = 0;
                }
               
            }
            bool jump = false;

            // A jump needs two grounded presses within 0.3 seconds, on either button. For example,
            // JumpRight at 10.0 and JumpLeft at 10.2 jump with dirjump -1, because the later press
            // sets the direction.
            if (SimpleInput.GetButtonDown("JumpRight"))
            {
                if (IsGrounded())
                {
                    if (Time.time < _doubleTapTimeD + 0.3f) jump = true;
                    _doubleTapTimeD = Time.time;
                    dirjump = 1;
                }
            }
            if (SimpleInput.GetButtonDown("JumpLeft"))
            {
                if (IsGrounded())
                {
                    if (Time.time < _doubleTapTimeD + 0.3f) jump = true;
                    _doubleTapTimeD = Time.time;
                    dirjump = -1;
                }
            }

            if (jump)
            {
                SpineChar.AnimationPlayerJumpStart();
                // The double-tap jump pushes sideways by 150 and up by 800, against 700 for the
                // stick jump.
                m_rigidbody.AddForce(new Vector3(150 * dirjump, 800, 0));
                jump = false;

                effjump = PoolsControll.GetObjectPool(effectRunjump[2]);
                effjump.transform.position = transform.position;
                effjump.GetComponent<scrpit_poolAll>().showDell();
            }

            // Runs after the jump checks, so the landing check reads the ground state of the
            // previous frame.
            CheckOnGround();
            if (replaceBullet)
            {
                resetBullet();
            }
        }
        
    }

    private void FixedUpdate()
    {
        if (!boolplayDie)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. Full input at a 0.02 step
            // moves the body 5 × 0.02 = 0.1 units per step.
            transform.Translate(inputHorizontal * Vector2.right * MovementSpeed * Time.deltaTime);
            if (Mathf.Abs(inputHorizontal) > 0)
            {
                SpineChar.AnimationPlayerRun();
            }
            else
            {
                SpineChar.AnimationPlayerIdle();
            }
        }
    }

    private void CheckOnGround()
    {
        // Looks 0.5 units straight down from the pivot, against the grouGB layers only.
        RaycastHit2D hitLeft = Physics2D.Raycast(transform.position, Vector3.down, 0.5f, grouGB);
        // wasInAir remembers that the character was airborne last frame. The landing animation
        // plays once, on the first frame after isOnGround becomes true again.
        if (isOnGround == false)
        {
            wasInAir = true;
        }
        else if (wasInAir)
        {
            wasInAir = false;
            SpineChar.AnimationPlayerJumpEndx();
        }
        if (hitLeft.collider != null)
        {
            isOnGround = true;
        }
        else
        {
            isOnGround = false;
        }

    }

    void ddd()
    {
        isJumping = false;
        SpineChar.AnimationPlayerIdle();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Coin boxes are collected by touch: a sound plays and the box's own script removes the
        // coin.
        if (collision.gameObject.tag == "box_coin")
        {
            controll_sound.Play2D(EffectName.coin);
         
            collision.gameObject.GetComponent<Scrpit_Text>().desstroyCoin();
        }
    }


    /// <summary>
    /// Uses the same ray as CheckOnGround but tests it now, without waiting for the cached flag.
    /// </summary>
    private bool IsGrounded()
    {
        return Physics2D.Raycast(transform.position, Vector3.down, 0.5f, grouGB).collider != null;
    }


    //gethit public
    public void GetHitPlay(float damex, int idHit, int IDRotation)
    {
        // Hits are ignored while dead, while control.boolundying is set, or after a win. When
        // idHit is 1, IDRotation picks the hit effect in showeffhit.
        if (!boolplayDie && !control.boolundying && !Controll_game.savewin)
        {
            HP -= damex;
            if(idHit == 1)
            {
                showeffhit(IDRotation);
            }
            
            control.Txt_HP.text = ((int)HP).ToString();
            control.hpimg(HP);
            ImgHP.localScale = new Vector3(HP / HP_Old, 1, 1);
            // The warning animation plays on the first hit only, until something clears
            // checkbgsos.
            if (!checkbgsos)
            {
                checkbgsos = true;
                isAnim.Play("bgSoS");
            }

            // Death stops the loop sounds and the laser, clamps HP to 0 and sets boolplayDie,
            // which halts Update, FixedUpdate and regeneration.
            if (HP <= 0)
            {
                Debug.Log("end Game");
                controll_sound.Play2DLoop(2, false);
                controll_sound.Play2DLoopItem(2, false);
                controll_sound.Pause2D(EffectName.canhbao);
                HP = 0;
                Controll_game.saveclose = true;
                control.Txt_HP.text = ((int)HP).ToString();
                hethongvukhi[4].SetActive(false);
                checkSsoundLZ = false;
                boolplayDie = true;
                
                SpineChar.AnimationPlayerDie();
                // intdie counts deaths. The first death closes the game after 2 seconds; later
                // ones report a score of 0 and reset the saved WaveMap. retunrChar does not reset
                // the counter.
                if (intdie <= 0)
                {
                    intdie += 1;
                    StartCoroutine(afterDeath(2, 1));
                }
                else
                {
                    StartCoroutine(afterDeath(2, 2));
                    PlayerPrefs.SetInt("WaveMap", 0);
                    PlayerPrefs.Save();
                }
            }

        }

    }
    /// <summary>
    /// Waits, then runs the outcome chosen by sl. Values other than 1 or 2 do nothing.
    /// </summary>
    IEnumerator afterDeath(int seconds,int sl)
    {
        yield return new WaitForSeconds(seconds);
        if (sl == 1)
        {
            control.Closegame();
        }
        else if (sl == 2)
        {
            control.bestScore(0);
        }
    }

    /// <summary>
    /// Cases -1, 1 and 2 show the hit effect 1 unit above the body, rotated 180, 0 and 270 degrees.
    /// Case 0 shows the dust effect at the feet. Any other value shows nothing.
    /// </summary>
    public void showeffhit(int a)
    {
        switch (a)
        {
            case -1:
                effjump = PoolsControll.GetObjectPool(effectRunjump[0]);
                effjump.GetComponent<scrpit_poolAll>().showDell();
                effjump.transform.position = new Vector2(transform.position.x, transform.position.y + 1f);
                effjump.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
                effjump.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(1, 1, 1, 1);
                break;
            case 0:
                effjump = PoolsControll.GetObjectPool(effectRunjump[1]);
                effjump.GetComponent<scrpit_poolAll>().showDell();
                effjump.transform.position = transform.position;
                effjump.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                break;
            case 1:
                effjump = PoolsControll.GetObjectPool(effectRunjump[0]);
                effjump.GetComponent<scrpit_poolAll>().showDell();
                effjump.transform.position = new Vector2(transform.position.x, transform.position.y + 1f);
                effjump.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                effjump.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(1, 1, 1, 1);
                break;
            case 2:
                effjump = PoolsControll.GetObjectPool(effectRunjump[0]);
                effjump.GetComponent<scrpit_poolAll>().showDell();
                effjump.transform.position = new Vector2(transform.position.x, transform.position.y + 1f);
                effjump.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                effjump.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(1, 1, 1, 1);
                break;
        }

    }

    /// <summary>
    /// Heals 1 HP each second up to the maximum and refreshes the text and both bars. It starts a
    /// fresh copy of itself every time, so it keeps running while dead without healing.
    /// </summary>
    IEnumerator timeRunHP(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (!boolplayDie)
        {
            if (HP < HP_Old)
            {
                HP += 1;
                control.Txt_HP.text =((int)HP).ToString() ;
                control.hpimg(HP);
                ImgHP.localScale = new Vector3(HP / HP_Old, 1, 1);
            }
        }
        StartCoroutine(timeRunHP(1f));

    }

    /// <summary>
    /// Subscribed to Spine animation events in Start. Only the "run_smoke" event is handled, giving
    /// a footstep sound and dust while grounded.
    /// </summary>
    void HandleEvent(Spine.TrackEntry entry, Spine.Event e)
    {
        string eventName = e.Data.Name;

        switch (eventName)
        {
            case "run_smoke":
                if (IsGrounded())
                {
                    controll_sound.Play2D(EffectName.buocchan);
                    showeffhit(0);
                }
                break;
        }
    }
    /// <summary>
    /// Revives the character at control.positionChar with full HP, reset mana and a full magazine.
    /// boolplayDie is cleared first, so the zero-damage GetHitPlay passes its dead check and
    /// refreshes the HP text and bar.
    /// </summary>
    public void retunrChar()
    {
        boolplayDie = false;
        HP = HP_Old;
        control.Resetmana();

        isJumping = false;
        SpineChar.AnimationPlayerIdle();

        GetHitPlay(0, 0 ,0);
        gameObject.transform.position = control.positionChar.transform.position;
        countBullet = countBulletOld;
        countBulleted = 0;
        Txt_SlDan.text = countBullet.ToString();
        Controll_game.saveclose = false;
        Controll_game.savewin = false;

        // When a laser spawn point is set, its script is told to run again after the revival.
        if (spawnPointsLZ != null)
        {
            Debug.Log(spawnPointsLZ.name);
            spawnPointsLZ.GetComponent<Script_gunlaze>().checkRunLZ();
        }
      
    }
}
