/*
 * Pins the Animator's hands and feet to four optional target transforms through inverse
 * kinematics. Start caches the Animator and hides the renderers of any assigned targets, so they
 * act as invisible markers. Unity then calls OnAnimatorIK during each IK pass, which applies the
 * shared weight to all four goals and copies each present target's position and rotation onto its
 * goal.
 */
using UnityEngine;

/// <summary>
/// OnAnimatorIK drives the Animator on this object, which Start takes into the animator field.
/// </summary>
[RequireComponent(typeof(Animator))]
public class AnimatorIKControl : MonoBehaviour {

    /// <summary>
    /// Start fills this from this object's Animator, replacing any value set in the Inspector; the
    /// RequireComponent attribute keeps one present.
    /// </summary>
    public Animator animator;
    public bool ikActive = false;
    public Transform leftHandTransform;
    public Transform rightHandTransform;
    public Transform leftLegTransform;
    public Transform rightLegTransform;
    /// <summary>
    /// Applied as both position and rotation weight to every goal: 1 pins a limb fully to its
    /// target, 0 leaves the animated pose, and values between blend the two.
    /// </summary>
    public float weight = 1f;
    // Use this for initialization 
    void Start () 
    {
        animator = GetComponent<Animator>();
        // The renderer check is needed because a target may be a bare transform with nothing to
        // hide.
        if(null != rightHandTransform && null != rightHandTransform.gameObject.renderer)
        {
            rightHandTransform.gameObject.renderer.enabled = false;
        }
        if(null != leftHandTransform && null != leftHandTransform.gameObject.renderer)
        {
            leftHandTransform.gameObject.renderer.enabled = false;
        }
        if(null != leftLegTransform && null != leftLegTransform.gameObject.renderer)
        {
            leftLegTransform.gameObject.renderer.enabled = false;
        }
        if(null != rightLegTransform && null != rightLegTransform.gameObject.renderer)
        {
            rightLegTransform.gameObject.renderer.enabled = false;
        }
    }  

    void OnAnimatorIK()
    {
        if(ikActive)
        {
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand,weight);
            animator.SetIKRotationWeight(AvatarIKGoal.RightHand,weight);
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand,weight);
            animator.SetIKRotationWeight(AvatarIKGoal.LeftHand,weight);
            animator.SetIKPositionWeight(AvatarIKGoal.RightFoot,weight);
            animator.SetIKRotationWeight(AvatarIKGoal.RightFoot,weight);
            animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot,weight);
            animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot,weight);
            // A null target leaves that goal's position and rotation unset for this pass, although
            // its weight was still applied above.
            if(null != rightHandTransform)
            {
                animator.SetIKPosition(AvatarIKGoal.RightHand,rightHandTransform.position);
                animator.SetIKRotation(AvatarIKGoal.RightHand,rightHandTransform.rotation);
            }
            if(null != leftHandTransform)
            {
                animator.SetIKPosition(AvatarIKGoal.LeftHand,leftHandTransform.position);
                animator.SetIKRotation(AvatarIKGoal.LeftHand,leftHandTransform.rotation);
            }
            if(null != rightLegTransform)
            {
                animator.SetIKPosition(AvatarIKGoal.RightFoot,rightLegTransform.position);
                animator.SetIKRotation(AvatarIKGoal.RightFoot,rightLegTransform.rotation);
            }
            if(null != leftLegTransform)
            {
                animator.SetIKPosition(AvatarIKGoal.LeftFoot,leftLegTransform.position);
                animator.SetIKRotation(AvatarIKGoal.LeftFoot,leftLegTransform.rotation);
            }
        }
        else
        {
            // Only the right-hand weights are reset to zero; the other three goals get no weight
            // call in this branch.
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
            animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0);
        }
    }
}
