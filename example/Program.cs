// Plays Unity's part: builds the scene in code, runs frames and prints what the scripts do.
using ARPGFX;
using Puzzles;
using UnityEngine;

// The stub's Instantiate names copies of this prototype "Spark(Clone)", which is the name the
// frame loop searches for.
Make<ARPGFXLoopScript>(2, 0).chosenEffect = new GameObject("Spark");
var spinners = new[] { Make<ARPGFXRotation>(0, -5), Make<ARPGFXRotation>(0, -5) };
spinners[1].rotateSpace = ARPGFXRotation.spaceEnum.World;
foreach (var spinner in spinners)
{
    spinner.rotateVector = new Vector3(0, 90, 0);
    // Tilting both spinners 90 degrees about X sends forward to (0, -1, 0), so turning about local
    // Y and turning about world Y now give different headings.
    spinner.transform.Rotate(90, 0, 0);
}

// The mirror sits at (0, 5) facing +z, in line with the base emissor at (0, 0). One 90-degree turn
// about Y points it along +x at the destiny 5 units away.
var mirror = Make<RaylightEmissor>(0, 5, true);
Make<RaylightDestiny>(5, 5, true);
var puzzle = Make<RaylightPuzzleManager>(0, -1);
puzzle.rockItem = new GameObject("Rock");
puzzle.raylightEmissorsBase = new[] { Make<RaylightEmissor>(0, 0) };
puzzle.SendMessage("SearchForLights");
puzzle.SendMessage("RandomRotateLights");
bool solved = false;
puzzle.OnPuzzleCompleted += () => solved = true;

GameObject lastSpark = null;
for (int frame = 1; frame <= 50; frame++)
{
    Engine.Frame(0.1f);
    var spark = GameObject.Find("Spark(Clone)");
    // While no clone exists, both values are null, so nothing is logged and spark is never
    // dereferenced.
    if (spark != lastSpark)
    {
        Debug.Log($"{Time.time:F1}s: new {spark.name} at {spark.transform.position}");
        lastSpark = spark;
    }
    if (frame == 10)
    {
        Debug.Log($"1.0s: spinners face {spinners[0].transform.forward} (local), {spinners[1].transform.forward} (world)");
    }
    // This runs at frames 5, 15, 25, 35 and 45 (0.5s, 1.5s and so on), turning the mirror a
    // further 90 degrees each time until the puzzle is solved.
    if (frame % 10 == 5 && !solved)
    {
        mirror.transform.Rotate(0, 90, 0);
        Debug.Log($"{Time.time:F1}s: player turns the mirror");
    }
}

EventManager.StartListening("Puzzle3Complete", _ => Debug.Log("Heard Puzzle3Complete"));
Debug.Log($"Puzzle solved: {solved}, rock shown: {puzzle.rockItem.activeSelf}; player picks rock 3");
EventManager.TriggerEvent("RockPicked", 3);
Debug.Log($"Rock shown: {puzzle.rockItem.activeSelf}");

static T Make<T>(float x, float z, bool collider = false) where T : Component, new()
{
    var gameObject = new GameObject(typeof(T).Name);
    gameObject.transform.position = new Vector3(x, 0, z);
    if (collider)
    {
        gameObject.AddComponent<Collider>();
    }
    return gameObject.AddComponent<T>();
}
