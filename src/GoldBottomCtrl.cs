/*
 * Plays this item's armature animations on top of the behaviour inherited from ItemCtrlBase. When
 * a collider enters, the "Fill" clip starts after the inherited PsDelayTime. When a pour finishes,
 * the item broadcasts the "FinishOne" message, switches to "After" and stops the inherited
 * AudioEffect.
 */
using DragonBones;
using UnityEngine;

public class GoldBottomCtrl : ItemCtrlBase
{
    [SerializeField] private UnityArmatureComponent _bone;

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        // The fill clip waits PsDelayTime on the shared WaitToDoSomething coroutine runner, so it
        // starts only after the inherited trigger handling has had that long to run.
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(PsDelayTime, () =>
        {
            // A play count of 1 plays the fill animation once, so the armature stays on its last
            // frame rather than looping.
            _bone.animation.Play("Fill", 1);
        });
    }


    protected override void FinishOne()
    {
        base.FinishOne();
        // MakeRingMgr listens for this message and moves the game on to the carving step. The base
        // FinishOne has already run by this point.
        MessageCenter.DispatchMessage("FinishOne");
        _bone.animation.Play("After", 1);
        //停止倒水音效
        Debug.Log("停止倒金水音效");
        Singleton<AudioManager>.Instance.StopEffect(AudioEffect);
    }
}
