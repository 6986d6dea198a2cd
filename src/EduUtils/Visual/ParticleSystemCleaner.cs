/*
 * Destroys its game object once the particle system reports it is done, waiting for the end of
 * that frame first.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Events;

namespace EduUtils.Visual
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ParticleSystemCleaner : ParticleSystemEvent
    {

        void Awake()
        {
            ParticleSystemDone += delegate(ParticleSystemEvent target)
            {
                StartCoroutine(destroyMe());
            };
        }

        public override void ResetEvent()
        {
            base.ResetEvent();

            // Subscribes the destroy handler again after the base reset runs, so a reset object
            // still cleans itself up.
            ParticleSystemDone += delegate(ParticleSystemEvent target)
            {
                StartCoroutine(destroyMe());
            };
        }

        private IEnumerator destroyMe()
        {
            yield return new WaitForEndOfFrame();
            Destroy(this.gameObject);
        }

    }
}
