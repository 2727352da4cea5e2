/*
 * Drives a Spine skeleton's player animations by building animation names from a base name plus a
 * numeric suffix and playing them on tracks 0 and 1, with sounds on jump and reload. Run, idle and
 * attack are guarded by flags that checkAnimation sets, so repeated calls don't restart a looping
 * clip; jump-landing and shot calls clear those flags. Helpers at the end play clips on any
 * skeleton passed in, using track 0 only.
 */
using Spine.Unity.Modules;
using System.Collections.Generic;
using UnityEngine;

public class SkeletonAnimationController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; later instances leave it pointing at the first.
    /// </summary>
    public static SkeletonAnimationController instance;
    public Spine.Unity.SkeletonAnimation animPlayer;
    private GameObject OBJplayer;
    public int idAnim;
    /// <summary>
    /// Suffix added to every player animation name, so an idAnim of 3 makes "run3" or "idle3".
    /// </summary>
    private string idx;
    public bool ThisPlay;
    private bool checkRun;
    private bool checkIde;
    private bool checkDie;
    private bool checkAttack;

    [SerializeField]
    protected List<AtlasRegionAttacher.SlotRegionPair> attachments = new List<AtlasRegionAttacher.SlotRegionPair>();
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    private void Start()
    {
        // Resets the global time scale; each TrackEntry below copies Time.timeScale at the moment
        // it is set.
        Time.timeScale = 1;
        idx = idAnim.ToString();
        if (ThisPlay)
        {
            AnimationPlayerReaload();
        }
    }
    public void AnimationPlayerRun()
    {
        // While checkRun is true, further calls do nothing, so the looping run clip isn't
        // restarted every frame.
        if (!checkRun)
        {
            checkAnimation(2);
            // Tracks 0 and 1 get the same clip so both layers stay in step.
            animPlayer.state.SetAnimation(0, "run" + idx, true).timeScale = Time.timeScale;
            animPlayer.state.SetAnimation(1, "run" + idx, true).timeScale = Time.timeScale;
        }
    }
    public void AnimationPlayerIdle()
    {
        if (!checkIde)
        {
            checkAnimation(3);
            animPlayer.state.SetAnimation(0, "idle" + idx, true).timeScale = Time.timeScale;
            animPlayer.state.SetAnimation(1, "idle" + idx, true).timeScale = Time.timeScale;
        }
    }
    public void AnimationPlayerAttack()
    {
        if (!checkAttack)
        {
            checkAnimation(1);
            animPlayer.state.SetAnimation(0, "attack" + idx, true).timeScale = Time.timeScale;
            animPlayer.state.SetAnimation(1, "attack" + idx, true).timeScale = Time.timeScale;
        }
    }
    public void AnimationPlayerJumpStart()
    {
        controll_sound.Play2D(EffectName.nhay, 0);
        animPlayer.state.SetAnimation(0, "jump_start" + idx, false).timeScale = Time.timeScale;
        // jump_start plays once, then jump_idle loops after a 0.1 delay; track 1 only receives the
        // queued loop.
        animPlayer.state.AddAnimation(0, "jump_idle" + idx, true, 0.1f).timeScale = Time.timeScale;
        animPlayer.state.AddAnimation(1, "jump_idle" + idx, true, 0.1f).timeScale = Time.timeScale;
        checkAnimation(4);
    }
    //cac tg tiep dat
    public void AnimationPlayerJumpEndx()
    {
        animPlayer.state.SetAnimation(0, "jump_end" + idx, false).timeScale = Time.timeScale;
        animPlayer.state.SetAnimation(1, "jump_end" + idx, false).timeScale = Time.timeScale;
        // Clears the idle and run flags so the next Run or Idle call starts its clip again.
        ResetcheckAnimation();
    }

    public void AnimationPlayerJumpEnd()
    {
        animPlayer.state.SetAnimation(0, "run" + idx, true).timeScale = Time.timeScale;
        animPlayer.state.SetAnimation(1, "run" + idx, true).timeScale = Time.timeScale;
        checkAnimation(5);
    }
    public void AnimationPlayerDie()
    {
        animPlayer.state.SetAnimation(0, "die" + idx, false).timeScale = Time.timeScale;
        animPlayer.state.SetAnimation(1, "die" + idx, false).timeScale = Time.timeScale;
        checkAnimation(7);
    }
    public void AnimationPlayerShot()
    {
        animPlayer.state.SetAnimation(0, "attack_start" + idx, true).timeScale = Time.timeScale;
        animPlayer.state.SetAnimation(1, "attack_start" + idx, true).timeScale = Time.timeScale;
        ResetcheckAnimation();
    }
    public void AnimationPlayerReaload()
    {
        animPlayer.state.SetAnimation(0, "idle" + idx, true).timeScale = Time.timeScale;
        animPlayer.state.SetAnimation(1, "idle" + idx, true).timeScale = Time.timeScale;
    }

    public void reload(int a)
    {
        controll_sound.Play2D(EffectName.thaydan, 0);
        // Uses the argument rather than idx for the suffix and plays on track 0 only.
        animPlayer.state.SetAnimation(0, "reload" + a.ToString(), false).timeScale = Time.timeScale;

    }
    //ham check animation===========
    private void checkAnimation(int intAnim)
    {
        if (intAnim == 2)
        {
            checkRun = true;
            checkIde = false;
            checkAttack = false;
        }

        if (intAnim == 3)
        {
            checkIde = true;
            checkRun = false;
            checkAttack = false;
        }

        if (intAnim == 7)
        {
            checkDie = true;
            checkIde = false;
            checkRun = false;
            checkAttack = false;
        }

        if (intAnim == 1)
        {
            checkAttack = true;
            checkDie = false;
            checkIde = false;
            checkRun = false;
        }
      
    }

    public void ResetcheckAnimation()
    {

        // checkAttack and checkDie keep their values, so a pending attack guard still applies.
        checkIde = false;
        checkRun = false;
    }
    //Player--------------------------------------------------------------------------//

    public void AnimationCreepAction(string nameAnim, Spine.Unity.SkeletonAnimation animCreep, string nameAnimDefault)
    {
        animCreep.state.SetAnimation(0, nameAnim, false).timeScale = Time.timeScale;
        // The default clip is queued to follow the one-shot clip and loops afterwards.
        animCreep.state.AddAnimation(0, nameAnimDefault, true, 0f).timeScale = Time.timeScale;

    }

    public void StartAnimationCreep(string nameAnim, Spine.Unity.SkeletonAnimation animCreep, bool loop)
    {
        animCreep.state.SetAnimation(0, nameAnim, loop).timeScale = Time.timeScale;
    }
}
