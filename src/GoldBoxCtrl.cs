/*
 * Drives a box caught by the hook. Open plays the DragonBones animation Open2 with a sound. After
 * 0.3 s it raises the armature's sorting order to 20 and shows _goBoom. When Open2 completes,
 * _goBoom is tweened to (3, 4) and the box is destroyed 0.5 s later.
 */
using UnityEngine;
using DG.Tweening;
using DragonBones;

/// <summary>
/// 绳子上箱子的控制脚本
/// </summary>
public class GoldBoxCtrl : MonoBehaviour
{
    [SerializeField]
    private GameObject _goBoom;

    private UnityArmatureComponent _bone;
    // Start is called before the first frame update
    void Start()
    {
        _bone = GetComponentInChildren<UnityArmatureComponent>();
        _bone.AddDBEventListener(EventObject.COMPLETE, OnBoneAnimFinish);
    }

    private void OnBoneAnimFinish(string type, EventObject eventObject)
    {
        // Completion events from any other animation are ignored.
        if (eventObject.animationState.name == "Open2")
        {
            _goBoom.transform.DOMove(new Vector3(3, 4), 0.5f);
            Destroy(this.gameObject, 0.5f);
        }
    }

    public void Open()
    {
        _bone.animation.Play("Open2", 1);
        Debug.Log("打开箱子音效");
        AudioManager.Instance.PlayEffect("闪亮4", false);

        WaitToDoSomething.Instance.WaitForTimeToDo(0.3f, () =>
        {
            _bone.sortingOrder = 20;
            _goBoom.SetActive(true);
        });
    }
}
