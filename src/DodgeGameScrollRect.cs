/*
 * Caches the attached ScrollRect on Start; its only public action, Suo, plays the error sound
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class DodgeGameScrollRect : MonoBehaviour
{
    private bool _isdomove = false;
    private ScrollRect _scr;

    void Start()
    {
        _scr = GetComponent<ScrollRect>();
    }

    void Update()
    {

    }

    public void Suo()
    {
        Singleton<AudioManager>.Instance.PlayEffect("error");
    }
}
