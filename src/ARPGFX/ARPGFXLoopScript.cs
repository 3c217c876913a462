/*
 * Spawns a copy of chosenEffect at this object's position, keeps it for loopTimeLimit seconds,
 * destroys it and then starts the coroutine again, so the effect replays for as long as this
 * object lives.
 */
using UnityEngine;
using System.Collections;

namespace ARPGFX
{
    public class ARPGFXLoopScript : MonoBehaviour
    {
        public float loopTimeLimit = 2;
        public GameObject chosenEffect;

        //Start function, called on birth
        void Start()
        {
            PlayEffect();
        }

        public void PlayEffect()
        {
            StartCoroutine("EffectLoop");
        }

        //The coroutine
        IEnumerator EffectLoop()
        {
            //Prepare effect
            GameObject effectPlayer = Instantiate(chosenEffect);
            // The position is copied once, so the spawned effect does not follow this object while
            // it plays.
            effectPlayer.transform.position = transform.position;

            yield return new WaitForSeconds(loopTimeLimit);

            //Destroy effect
            Destroy(effectPlayer);

            //Regenerate effect
            PlayEffect();
        }
    }
}
