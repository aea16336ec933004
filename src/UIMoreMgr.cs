/*
 * A button that expands and collapses a set of items. On show, each item moves to the matching
 * anchor's local position and scales up; on hide, it returns to local zero and scales to nothing.
 * An optional mini-game panel slides aside while the set is open.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIMoreMgr : MonoBehaviour
{
    [SerializeField]
    private Transform[] _trans;
    [SerializeField]
    private Transform[] _Items;
    [SerializeField]
    private GameObject _goMiniGame;

    private Button _btn;
    private bool _isShow;
    private float _miniGamePosX;

    void Start()
    {
        if (_goMiniGame != null)
        {
            _miniGamePosX = _goMiniGame.GetComponent<RectTransform>().anchoredPosition.x;
        }

        _btn = GetComponent<Button>();

        // Items start at zero scale, so they are hidden until the first click.
        for (int i = 0; i < _Items.Length; i++)
        {
            _Items[i].localScale = Vector3.zero;
        }

        _btn.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");

            // _isShow flips on every click, so clicks alternate between opening and closing.
            _isShow = !_isShow;
            if (_isShow)
            {
                for (int i = 0; i < _Items.Length; i++)
                {
                    // _Items and _trans are paired by index, so _trans needs at least as many
                    // entries as _Items.
                    _Items[i].DOLocalMove(_trans[i].localPosition, 0.2f);
                    _Items[i].DOScale(Vector3.one, 0.5f);
                }
            }
            else
            {
                for (int i = 0; i < _Items.Length; i++)
                {
                    _Items[i].DOLocalMove(Vector3.zero, 0.2f);
                    // Shrinking takes 0.3 seconds, longer than the 0.2-second move, so items
                    // finish collapsing after they reach the center.
                    _Items[i].DOScale(Vector3.zero, 0.3f);
                }
            }

            if (_goMiniGame != null)
            {
                if (_isShow)
                {
                    _goMiniGame.GetComponent<RectTransform>().DOAnchorPosX(-460, 0.2f);
                }
                else
                {
                    // Restores the anchored x recorded in Start, so the panel goes back to where
                    // it began.
                    _goMiniGame.GetComponent<RectTransform>().DOAnchorPosX(_miniGamePosX, 0.2f);
                }
            }
        });

    }
}
