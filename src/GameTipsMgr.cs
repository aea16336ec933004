/*
 * Plays the child DragonBones armature's Step animation once, then hides this object when it
 * completes, so the tip is shown a single time.
 */
using DragonBones;
using UnityEngine;

public class GameTipsMgr : MonoBehaviour {
	private UnityArmatureComponent _bone;

	private void Start()
	{
		_bone = GetComponentInChildren<UnityArmatureComponent>();
		_bone.animation.Play("Step", 1);
		_bone.AddDBEventListener(EventObject.COMPLETE, OnBoneAnimFinish);
	}

	private void OnBoneAnimFinish(string type, EventObject eventObject)
	{
		gameObject.SetActive(false);
	}
}
