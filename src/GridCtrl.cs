/*
 * Tints a grid cell's sprite a fixed lilac to mark it as part of a drawn path, and puts it back to
 * white.
 */
using UnityEngine;

public class GridCtrl : MonoBehaviour
{
    private SpriteRenderer _sr;
    private Color _color = new Color(183f / 255f, 147f / 255f, 213f / 255f, 1);

    void Start()
    {
        _sr = GetComponent<SpriteRenderer>();
    }

    public void SetGridColor()
    {
        _sr.color = _color;
    }

    public void ResetGridColor()
    {
        _sr.color = Color.white;
    }
}
