/*
 * Drives the jump-across-blocks mini game. Clicking a block to the right of the player and within
 * 8 units makes the player jump onto it. The block's collider is then turned off, and the block is
 * recorded in jump order. _isJump and _isFall are guards that block new input until a landing
 * completes or the drying animation ends. Landing on a block tagged "Pedal" drops the player, and
 * the player is put back on the previous good block. Clicking the block tagged "Finish" ends the
 * run and sends a ShowEffect message.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using DragonBones;

public class ProtectGemCtrl : MonoBehaviour
{
    [SerializeField]
    private GameObject _player;
    /// <summary>
    /// The player is placed this far above a block's position, so it stands on top of the block.
    /// </summary>
    public Vector3 Offset = new Vector3(0, 1.5f, 0);
    private UnityArmatureComponent _bone;
    /// <summary>
    /// Holds the blocks in the order they were jumped to. ReturnToGoodItem uses it to find where to
    /// return the player.
    /// </summary>
    private List<GameObject> _itemList = new List<GameObject>();
    private GameObject _curItem;
    private bool _isJump;
    private bool _isFall;
    /// <summary>
    /// Counts accepted jumps plus the finish click, and is passed to CommonProgress. Falls do not
    /// decrease it.
    /// </summary>
    private int _step;
    private Vector3 _startPos;

    private void Start()
    {
        _bone = _player.GetComponent<UnityArmatureComponent>();
        _startPos = _player.transform.position;
        _bone.armature.flipX = true;

        // OnBoneAnimFinish needs this listener to see the "Dry" animation end; without it, _isFall
        // would stay true and input would stay blocked.
        _bone.AddDBEventListener(DragonBones.EventObject.COMPLETE, OnBoneAnimFinish);

        Debug.Log("护送宝石提示音");
        VoiceManager.Instance.PlayVoices("护送宝石");
    }

    private void Update()
    {
        // Clicks that land on UI are ignored, so buttons over the scene do not also trigger a
        // jump.
        if (CheckClickUIObj.CheckIsClickUIObj())
        {
            return;
        }

        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            Collider2D col = Physics2D.OverlapPoint(pos);
            if (col == null)
            {
                return;
            }

            // Finish runs before the range and state checks. It sets _isJump, so the finish block
            // never continues into the normal jump branch below.
            Finish(col);

            // For example, a block 9 units away is ignored even though its collider was hit.
            if (Vector3.Distance(col.transform.position, _player.transform.position) > 8)
            {
                return;
            }

            // Only forward jumps are allowed. A block to the left, such as the one just left, is
            // ignored.
            if (col.transform.position.x < _player.transform.position.x)
            {
                return;
            }

            if (_isJump || _isFall)
            {
                return;
            }

            _curItem = col.gameObject;
            _curItem.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.3f, 10, 1f);

            _bone.animation.Play("Jump", 1);
            _isJump = true;

            Debug.Log("点击跳跃音效");
            Singleton<AudioManager>.Instance.PlayEffect("点击音效2");

            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.2f, () =>
            {
                // Movement starts 0.2 seconds after the Jump animation begins, and the 0.8-second
                // tween ends in OnMoveComplete.
                _player.transform.DOMove(_curItem.transform.position + Offset, 0.8f).onComplete = OnMoveComplete;
            });

            // Turning off the collider means OverlapPoint can no longer hit this block, so it
            // cannot be chosen twice.
            _curItem.GetComponent<Collider2D>().enabled = false;
            _itemList.Add(_curItem);

            CameraMove(_curItem);

            _step++;
        }
    }

    private void OnMoveComplete()
    {
        // A "Pedal" block makes the player fall. _isFall stays set until the "Dry" animation
        // finishes.
        if (_curItem.tag == "Pedal")
        {
            _curItem.GetComponent<UnityArmatureComponent>().animation.Play("Step", 1);
            _bone.animation.Play("Fall", 1);
            _isFall = true;

            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.4f, () =>
            {
                Debug.Log("落水音效");
                Singleton<AudioManager>.Instance.PlayEffect("掉水里");
            });

            // After one second the player is moved back to safety; the splash sound plays earlier,
            // at 0.4 seconds.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f, () =>
            {
                ReturnToGoodItem();
            });
        }
        else
        {
            Debug.Log("跳到好方块音效");
            Singleton<AudioManager>.Instance.PlayEffect("着地声");

            CommonProgress.Instance.SetProgress(_step);
        }

        // This runs in both branches, so a fall clears _isJump as well, but _isFall still blocks
        // input.
        _isJump = false;
    }

    private void ReturnToGoodItem()
    {
        // Steps back one entry in jump order to the block landed on before this one. The water
        // block leaves the list, so a second fall in a row also goes back to a good block.
        int index = _itemList.IndexOf(_curItem);
        // If the failed block was the first one jumped to, so its index is 0, the player goes back
        // to _startPos. For example, with the list [A, P], the player returns to A plus Offset.
        _player.transform.position = index > 0 ? _itemList[index - 1].transform.position + Offset : _startPos;
        _itemList.Remove(_curItem);

        _bone.animation.Play("Dry", 1);
    }

    private void OnBoneAnimFinish(string type, EventObject eo)
    {
        // Only the end of "Dry" clears the fall state and returns the player to the Idle
        // animation.
        if (eo.animationState.name == "Dry")
        {
            _bone.animation.Play("Idle",-1);
            _isFall = false;
        }
    }

    private void CameraMove(GameObject go)
    {
        // Only the camera's x position follows, over one second, so its height and depth do not
        // change.
        Camera.main.transform.DOMoveX(go.transform.position.x, 1f);
    }

    private void Finish(Collider2D col)
    {
        if (col.tag == "Finish")
        {
            // The finish block's collider is disabled at once, so a second click cannot run this
            // again.
            col.gameObject.GetComponent<Collider2D>().enabled = false;
            _bone.animation.Play("Jump", 1);
            _player.transform.DOMove(_player.transform.position + new Vector3(7, 0, 0), 1f);
            Camera.main.transform.DOMoveX(col.transform.position.x - 5, 1f);
            // Nothing here clears _isJump, so every later click stops at the state guard in
            // Update.
            _isJump = true;

            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f, () =>
            {
                _bone.animation.Play("Happy", -1);

                Debug.Log("完成护送宝石");
                MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("制作手表", true));
            });

            // The finish counts as one more step, and progress is reported at once rather than
            // after a landing.
            _step++;
            CommonProgress.Instance.SetProgress(_step);
        }
    }
}
