using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Raises ParticleSystemDone once, when the particle system on this object has played and
    /// stopped. It has no Awake, so that subclasses can have their own.
    /// </summary>
    public class ParticleSystemEvent : MonoBehaviour
    {
        public delegate void ParticleSystemDelegate(ParticleSystemEvent target);

        public event ParticleSystemDelegate ParticleSystemDone;

        private bool wasPlaying;
        private bool isDone;

        public ParticleSystem attachedParticleSystem
        {
            get
            {
                return this.GetComponent<ParticleSystem>();
            }
        }

        protected void Update()
        {
            if (this.isDone)
                return;

            if (this.attachedParticleSystem.isPlaying)
            {
                this.wasPlaying = true;
            }
            else if (this.wasPlaying)
            {
                this.isDone = true;
                if (ParticleSystemDone != null)
                    ParticleSystemDone(this);
            }
        }

        /// <summary>
        /// Drops every handler and arms the event again.
        /// </summary>
        public virtual void ResetEvent()
        {
            ParticleSystemDone = null;
            this.wasPlaying = false;
            this.isDone = false;
        }
    }
}
