/*
 * Shows a tutorial finger pointer, a scene singleton, in one of two modes. It can move toward a
 * target with a DOTween move, looping by default, or orbit a point, which Update drives each
 * frame. CloseFinger ends either mode by killing the tween, clearing the orbit flag and hiding the
 * object.
 */
using DG.Tweening;
using UnityEngine;

public class Finger_Tips : Singleton<Finger_Tips>
{
    private Vector2 _originPos;

    private Tweener _tweener;

    private bool _isRotate;

    private Transform _childTrans;
    private Vector2 _rotateCenter;

    private void Start()
    {
        _originPos = transform.position;
        _childTrans = transform.Find("Finger");
    }

    private void Update()
    {
        // Orbits clockwise 3 degrees per frame around _rotateCenter while the child spins back 3
        // degrees, so the finger image keeps its upright angle.
        if (_isRotate)
        {
            transform.RotateAround(_rotateCenter, Vector3.forward, -3);

            _childTrans.Rotate(Vector3.forward, 3);
        }
    }

    public void ShowFinger(Vector2 endPos, float time, bool loop = true)
    {
        gameObject.SetActive(true);
        if (loop)
            _tweener = transform.DOMove(endPos, time).SetLoops(-1);
        else
            _tweener = transform.DOMove(endPos, time);
    }

    public void ShowFinger(Vector2 startPos, Vector2 endPos, float time, bool loop = true)
    {
        gameObject.SetActive(true);
        // Unlike the other overload, the move starts at startPos rather than wherever the finger
        // already is.
        transform.position = startPos;
        if (loop)
            _tweener = transform.DOMove(endPos, time).SetLoops(-1);
        else
            _tweener = transform.DOMove(endPos, time);
    }

    public void ShowRotateFinger(Vector2 pos)
    {
        gameObject.SetActive(true);
        _rotateCenter = pos;
        // Starts one unit right and one unit up from the centre, so the orbit radius is about 1.41
        // units.
        transform.position = pos + new Vector2(1, 1);
        _isRotate = true;
    }

    public void CloseFinger()
    {
        _tweener.Kill();
        gameObject.SetActive(false);
        _isRotate = false;
    }
}
