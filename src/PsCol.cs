/*
 * On entering a trigger tagged PsCol, stops the first particle system in _psArr and plays the
 * second.
 */
using UnityEngine;

public class PsCol: MonoBehaviour
{
    [SerializeField] private ParticleSystem[] _psArr;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PsCol")
        {
            _psArr[0].Stop();
            _psArr[1].Play();
        }
    }
}
