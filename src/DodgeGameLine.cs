/*
 * Destroys its object after time seconds (0.1 by default) and fades any attached LineRenderer's
 * material to transparent over 0.5 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class DodgeGameLine : MonoBehaviour
{
    public float time = 0.1f;
    void Start()
    {
        Invoke("Des", time);
        if (GetComponent<LineRenderer>() != null)
        {
            GetComponent<LineRenderer>().material.DOFade(0f, 0.5f);
        }
    }

    private void Des()
    {
        Destroy(gameObject);
    }
}
