/*
 * Builds the result screen. Start spawns the character chosen by GameData.CurRoleIndex, plays its
 * happy animation, a sound and a random voice line, and then spawns the result item. The item's
 * sprite is named by GameData.GameResultItem. The item shrinks while flying to an end point, and
 * three seconds after it arrives a PLAY_GAMEOVER_ANIM message goes out.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class GameResultMgr : MonoBehaviour
{
    [SerializeField]
    private GameObject _preResultItem;
    [SerializeField]
    private GameObject _itemEndPoint;
    [SerializeField]
    private GameObject[] _preRoles;

    private GameObject _curRole;
    private DragonBones.UnityArmatureComponent _bone;
    private GameObject _curItem;
    private string _resultVoice;

    private void Start()
    {
        CreateRole();
        CreateItem();
    }

    private void CreateRole()
    {
        int index = SingletonNormal<GameData>.Instance.CurRoleIndex;
        // CurRoleIndex must be a valid index into _preRoles, or this lookup throws.
        _curRole = Instantiate(_preRoles[index]);
        _bone = _curRole.GetComponent<DragonBones.UnityArmatureComponent>();

        _bone.animation.Play("HappyFinish2",-1);

        Debug.Log("交货开心音效");
        Singleton<AudioManager>.Instance.PlayEffect("闪亮5");

        PlayResultVoices();
    }

    private void CreateItem()
    {
        string item = SingletonNormal<GameData>.Instance.GameResultItem;
        _curItem = Instantiate(_preResultItem);
        // The sprite is looked up by name inside the result folder. WatchMgr writes the name it
        // needs into GameResultItem before this scene loads.
        _curItem.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("结算/" + item);
        // The scale and move tweens both last one second and run together, so the item reaches
        // zero size as it arrives.
        _curItem.transform.DOScale(0, 1);
        _curItem.transform.DOMove(_itemEndPoint.transform.position, 1).onComplete = OnItemMoveComplete;
    }

    private void OnItemMoveComplete()
    {
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(3f, () =>
        {
            MessageCenter.DispatchMessage("PLAY_GAMEOVER_ANIM", null);
        });
    }

    private void PlayResultVoices()
    {
        // The integer overload excludes the maximum, so randNum is 1, 2 or 3, and exactly one
        // branch sets _resultVoice.
        int randNum = UnityEngine.Random.Range(1, 4);
        if (randNum == 1)
        {
            _resultVoice = "哈哈大笑";
        }
        else if (randNum == 2)
        {
            _resultVoice = "谢谢你";
        }
        else if (randNum == 3)
        {
            _resultVoice = "太棒了";
        }
        VoiceManager.Instance.PlayVoices(_resultVoice);
    }
}
