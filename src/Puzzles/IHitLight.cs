/*
 * Contract for objects that start and stop reacting to light, optionally given a material.
 */
using UnityEngine;

namespace Puzzles
{
    public interface IHitLight
    {
        void StartHitLight(Material mtl = null);
        void StopHitLight();
    }
}
