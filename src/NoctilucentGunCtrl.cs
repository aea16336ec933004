/*
 * A draggable spray tool that handles press, drag and release like LazerGunCtrl, and also plays a
 * particle system while pressed. While its trigger overlaps the object named 夜光图层, it fades _sr in
 * from transparent. When the fade is complete it dispatches "FinishOne" once, zooms back out and
 * ignores later overlaps.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;

public class NoctilucentGunCtrl : MonoBehaviour
{
    [SerializeField] private SpriteRenderer _sr;

    private Vector3 _originPos;
    private bool _isCanMove;

    private UnityArmatureComponent _bone;
    /// <summary>
    /// Starts fully transparent. Alpha is kept here rather than read back from _sr.
    /// </summary>
    private Color _color = new Color(1, 1, 1, 0);
    private bool _isCol;
    private ParticleSystem _ps;
    private bool _isFinish;

    void Start()
    {
        _originPos = transform.localPosition;
        _isCanMove = true;
        _bone = GetComponentInChildren<UnityArmatureComponent>();
        _ps = GetComponentInChildren<ParticleSystem>();
    }

    void Update()
    {
        if (_isCol)
        {
            // At 0.5 alpha per second, full opacity takes 2 s of contact. Progress survives
            // leaving and re-entering: 1.2 s of contact leaves alpha at 0.6.
            _color.a += Time.deltaTime * 0.5f;
            _sr.color = _color;
            if (_color.a >= 1f)
            {
                _isCol = false;
                // _isFinish stops OnTriggerEnter2D from starting the fade again, so "FinishOne"
                // goes out only once.
                _isFinish = true;
                Debug.Log("完成喷夜光漆");
                MessageCenter.DispatchMessage("FinishOne");
                Camera.main.DOOrthoSize(5f, 0.5f);
            }
        }
    }

    void OnMouseDown()
    {
        _bone.animation.Play("Work", -1);
        _ps.Play();
        Camera.main.DOOrthoSize(4.3f, 0.7f);
        Debug.Log("喷夜光漆音效");
        Singleton<AudioManager>.Instance.PlayEffect("喷漆");
    }

    protected virtual void OnMouseDrag()
    {
        if (!_isCanMove) return;
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(pos.x, pos.y, 0);
    }

    protected virtual void OnMouseUp()
    {
        // The zoom is restored before the _isCanMove check, so it happens even when movement is
        // off.
        Camera.main.DOOrthoSize(5f, 0.5f);
        if (!_isCanMove) return;
        transform.DOLocalMove(_originPos, 0.3f).onComplete = OnMoveOriginPosComplete;
        transform.GetComponent<Collider2D>().enabled = false;
        _bone.animation.Play("Static", 1);
        _ps.Stop();
        Debug.Log("停止喷夜光漆音效");
        Singleton<AudioManager>.Instance.StopEffect("喷漆");
    }

    void OnMoveOriginPosComplete()
    {
        transform.GetComponent<Collider2D>().enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "夜光图层")
        {
            if (_isFinish)
            {
                return;
            }

            _isCol = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "夜光图层")
        {
            _isCol = false;
        }
    }
}
