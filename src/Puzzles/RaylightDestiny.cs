using UnityEngine;

namespace Puzzles
{
    /// <summary>
    /// A target of the light: raises OnHitLight when a beam reaches it and OnFinishedHitLight when
    /// the beam leaves it.
    /// </summary>
    public class RaylightDestiny : MonoBehaviour, IHitLight
    {
        public delegate void HitLight(RaylightDestiny source);
        public event HitLight OnHitLight;
        public event HitLight OnFinishedHitLight;

        public void StartHitLight(Material mtl = null)
        {
            OnHitLight?.Invoke(this);
        }

        public void StopHitLight()
        {
            OnFinishedHitLight?.Invoke(this);
        }
    }
}
