/*
 * Pins a humanoid body's hands and feet to assigned transforms during the Animator's IK pass, and
 * overrides one chosen bone's local rotation. Awake caches the Animator found on PlayerBodyMesh,
 * and OnAnimatorIK reads ikActive on each IK callback to choose between full-weight targets and
 * zeroed right-hand weights.
 */
using UnityEngine;

public class VehiclePlayerAnimator : MonoBehaviour
{
	[System.Serializable]
	public class IKPointsClass
	{
		public Transform Hand_Right;
		public Transform Hand_Left;
		public Transform Foot_Right;
		public Transform Foot_Left;
	}
	/// <summary>
	/// Any slot may be left null; OnAnimatorIK then skips setting that limb's target position and
	/// rotation.
	/// </summary>
	public IKPointsClass IKPoints;
	public Transform PlayerBodyMesh;

	protected Animator animator;
	public bool ikActive;
	public HumanBodyBones spine;
	/// <summary>
	/// Applied to the spine bone as a rotation relative to its parent, and only while ikActive is
	/// true.
	/// </summary>
	public Quaternion spineRotation;

	void Awake ()
	{
		// Cached once, so PlayerBodyMesh must be assigned before Awake runs.
		animator = PlayerBodyMesh.GetComponent<Animator> ();
	}

	void OnAnimatorIK()
	{
		// A disabled Animator ends the pass before any weight or target is set.
		if (!PlayerBodyMesh.GetComponent<Animator> ().enabled) {
			return;
		}
		if(animator)
		{
			if(ikActive) {

				// A weight of 1 makes each goal fully replace the animated pose for that limb.
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);

				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
				
				animator.SetBoneLocalRotation(spine, spineRotation);

				animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 1);
				animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, 1);
				
				animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 1);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 1);
				
				if(IKPoints.Hand_Left != null){
					animator.SetIKPosition(AvatarIKGoal.LeftHand, IKPoints.Hand_Left.position);
					animator.SetIKRotation(AvatarIKGoal.LeftHand, IKPoints.Hand_Left.rotation);
				}
				if(IKPoints.Hand_Right != null){
					animator.SetIKPosition(AvatarIKGoal.RightHand, IKPoints.Hand_Right.position);
					animator.SetIKRotation(AvatarIKGoal.RightHand, IKPoints.Hand_Right.rotation);
				}

				if(IKPoints.Foot_Right != null){
					animator.SetIKPosition(AvatarIKGoal.RightFoot, IKPoints.Foot_Right.position);
					animator.SetIKRotation(AvatarIKGoal.RightFoot, IKPoints.Foot_Right.rotation);
				}
				if(IKPoints.Foot_Left != null){
					animator.SetIKPosition(AvatarIKGoal.LeftFoot, IKPoints.Foot_Left.position);
					animator.SetIKRotation(AvatarIKGoal.LeftFoot, IKPoints.Foot_Left.rotation);
				}
				
			} else {    
				
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
			}
		}
	}
}
