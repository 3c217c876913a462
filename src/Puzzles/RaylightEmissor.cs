using UnityEngine;

namespace Puzzles
{
    /// <summary>
    /// Once StartBounceLight is called, casts a beam along its forward axis every frame and lights
    /// the IHitLight it hits. A mirror, which has a collider, bounces on the light that hits it.
    /// </summary>
    public class RaylightEmissor : MonoBehaviour, IHitLight
    {
        public Material lightMaterial;

        private bool isEmitting;
        private IHitLight litTarget;

        public void StartBounceLight()
        {
            isEmitting = true;
        }

        public void StartHitLight(Material mtl = null)
        {
            if (mtl != null) lightMaterial = mtl;
            StartBounceLight();
        }

        public void StopHitLight()
        {
            isEmitting = false;
            SetLitTarget(null);
        }

        void Update()
        {
            if (!isEmitting) return;
            bool hits = Physics.Raycast(transform.position, transform.forward, out RaycastHit hit);
            SetLitTarget(hits ? hit.collider.GetComponent<IHitLight>() : null);
        }

        private void SetLitTarget(IHitLight target)
        {
            // Swapped before stopping, so emissors lighting each other stop only once.
            IHitLight previous = litTarget;
            if (target == previous) return;
            litTarget = target;
            previous?.StopHitLight();
            target?.StartHitLight(lightMaterial);
        }
    }
}
