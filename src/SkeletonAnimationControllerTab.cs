/*
 * Switches the attached Animator to a numbered idle state. showVK takes a zero-based index and
 * plays the state named "idle" followed by that index plus one.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;
using Spine.Unity.Modules.AttachmentTools;
public class SkeletonAnimationControllerTab : MonoBehaviour
{
    public static SkeletonAnimationController instance;
    [SerializeField] protected List<AtlasRegionAttacher.SlotRegionPair> attachments = new List<AtlasRegionAttacher.SlotRegionPair>();
    public SkeletonAnimator animatorPlayer;
    string[] gunName = { "shotgun_1", "pistol_1", "machine_gun_1",
                        "flame_thrower","flame_thrower","flame_thrower",
                        "flame_thrower","flame_thrower","flame_thrower","flame_thrower",
                         "P90","Uzi"};
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void showVK(int i)
    {
        // Example: showVK(0) sets idAnim to 1 and plays "idle1"; idAnim keeps the last chosen
        // number after the call.
        idAnim = i + 1;
        // Needs an Animator on the same GameObject with states named idle1, idle2 and so on.
        GetComponent<Animator>().Play("idle" + idAnim);
    }
    public int idAnim;

}
