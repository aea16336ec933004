/*
 * Destroys its particle object once the ParticleSystem stops playing or its renderer is no longer
 * seen by any camera.
 */
using UnityEngine;

namespace Obvivan.SuperPlaftormer2D
{
    public class DGDesPS : MonoBehaviour
    {
        ParticleSystem thisParticleSystem;

        void Start()
        {
            thisParticleSystem = GetComponent<ParticleSystem>();
        }

        // Update is called once per frame
        void Update()
        {
            // Checked from the first Update on, so a system that is not playing at start is
            // destroyed at once.
            if(thisParticleSystem.isPlaying)
            {
                return;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }

        void OnBecameInvisible()
        {
            Destroy(this.gameObject);
        }


    }
}
