/*
 * Tracks which light destinations are lit and, once every listed destination is lit at the same
 * time, raises OnPuzzleCompleted a single time and reveals a hidden rock item. Destinations report
 * through their OnHitLight and OnFinishedHitLight events, which are subscribed in OnEnable and
 * removed in OnDisable. Each report sets that destination's flag in a dictionary, and each hit
 * rechecks completion. Start hides the rock, starts the base emitters bouncing light and listens
 * for the global RockPicked event. A pick whose ID matches the required one triggers
 * Puzzle3Complete and hides the rock again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Puzzles
{
    public class RaylightPuzzleManager : MonoBehaviour
    {
        public delegate void PuzzleCompleted();
        public event PuzzleCompleted OnPuzzleCompleted;

        public GameObject rockItem;
        public RaylightDestiny[] raylightDestinies;
        public RaylightEmissor[] raylightEmissorsBase;

        [SerializeField]
        private int requiredRockID = 3;
        private bool isCompleted;

        /// <summary>
        /// Holds only destinations that have been hit at least once: true while lit, false after
        /// the light leaves.
        /// </summary>
        private Dictionary<RaylightDestiny, bool> raylightDestiniesHit;

        private void OnEnable()
        {
            for (int i = 0; i < raylightDestinies.Length; i++)
            {
                raylightDestinies[i].OnHitLight += RaylightPuzzleManager_OnHitLight;
                raylightDestinies[i].OnFinishedHitLight += RaylightPuzzleManager_OnFinishedHitLight;
            }
        }

        private void OnDisable()
        {
            for (int i = 0; i < raylightDestinies.Length; i++)
            {
                raylightDestinies[i].OnHitLight -= RaylightPuzzleManager_OnHitLight;
                raylightDestinies[i].OnFinishedHitLight -= RaylightPuzzleManager_OnFinishedHitLight;
            }
        }

        void Start()
        {
            rockItem.SetActive(false);

            EventManager.StartListening("RockPicked", OnRockPicked);

            raylightDestiniesHit = new Dictionary<RaylightDestiny, bool>();

            for (int i = 0; i < raylightEmissorsBase.Length; i++)
            {
                raylightEmissorsBase[i].StartBounceLight();
            }
        }

        void CheckCompletePuzzle()
        {
            // Counting keys first requires every destination to have been hit at least once; with
            // 3 destinations and 2 keys, the check stops here even if both flags are true.
            if (raylightDestiniesHit.Count == raylightDestinies.Length)
            {
                bool completed = true;

                foreach (var lightDestiny in raylightDestiniesHit)
                {
                    if (!lightDestiny.Value)
                    {
                        completed = false;
                        break;
                    }
                }

                if (completed)
                {
                    CompletedPuzzle();
                }

            }
        }

        private void CompletedPuzzle()
        {
            // Stops the event and the rock reveal from repeating when lights are hit again after
            // completion.
            if (isCompleted) return;
            OnPuzzleCompleted?.Invoke();
            isCompleted = true;
            rockItem.SetActive(true);
        }

        private void OnRockPicked(object property)
        {
            if ((int)property == requiredRockID)
            {
                Debug.Log($"Puzzle 3 detected rock with ID {requiredRockID}!");
                EventManager.TriggerEvent("Puzzle3Complete");
                Debug.Log("Puzzle 3 completed!");
                rockItem.SetActive(false);
            }
        }

        private void RaylightPuzzleManager_OnHitLight(RaylightDestiny source)
        {
            if (raylightDestiniesHit.ContainsKey(source))
            {
                raylightDestiniesHit[source] = true;
            }
            else
            {
                raylightDestiniesHit.Add(source, true);
            }

            CheckCompletePuzzle();
        }

        private void RaylightPuzzleManager_OnFinishedHitLight(RaylightDestiny source)
        {
            if (raylightDestiniesHit.ContainsKey(source))
            {
                raylightDestiniesHit[source] = false;
            }
        }

        void OnDestroy()
        {
            EventManager.StopListening("RockPicked", OnRockPicked);
        }

        [ContextMenu("Search for lights")]
        void SearchForLights()
        {
            raylightDestinies = FindObjectsOfType<RaylightDestiny>();
        }

        [ContextMenu("Randomize light rotation")]
        void RandomRotateLights()
        {
            var raylightEmissors = FindObjectsOfType<RaylightEmissor>();

            for (int i = 0; i < raylightEmissors.Length; i++)
            {
                if (raylightEmissors[i].GetComponent<Collider>() != null)
                {

                    // Turns each emitter that has a collider by 90, 180 or 270 degrees around Y,
                    // because the integer Random.Range excludes its upper bound of 4.
                    raylightEmissors[i].transform.Rotate(0, Random.Range(1, 4) * 90f, 0);
                }
            }
        }
    }
}
