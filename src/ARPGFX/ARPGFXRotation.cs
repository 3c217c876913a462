/*
 * Spins this object every frame by rotateVector, in degrees per second scaled by frame time,
 * around its own axes or the world axes as chosen in rotateSpace.
 */
using UnityEngine;

namespace ARPGFX
{
    public class ARPGFXRotation : MonoBehaviour
    {
        public enum spaceEnum { Local, World };
        public spaceEnum rotateSpace;
        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector = Vector3.zero;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (rotateSpace == spaceEnum.Local)
            {
                // Without a Space argument, Rotate turns around local axes.
                transform.Rotate(rotateVector * Time.deltaTime);
            }

            if (rotateSpace == spaceEnum.World)
            {
                transform.Rotate(rotateVector * Time.deltaTime, Space.World);
            }
        }
    }
}
