/*
 * Contract for objects that can be picked toward a transform, hovered and released.
 */
using UnityEngine;

public interface IPickable 
{
    void Pick(Transform targetTransform);
    void Hovering(bool isHovering);
    void Release();
}
