/*
 * These xUnit tests build small scenes in the stub engine, step them with Engine.Frame, and check
 * spawned effects, headings, puzzle completion and the rock event. Make places a named object at
 * (x, 0, z) with an optional collider. MakePuzzle puts a puzzle manager at (0, 0, -9) with a fresh
 * Rock object and the given emissors and destinies; because it has no collider, no ray can hit it.
 */
using ARPGFX;
using Puzzles;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// The scene is copied to an array first because Destroy removes each object from the list
    /// being walked.
    /// </summary>
    public JobTests()
    {
        // Each test starts from an empty scene.
        System.Array.ForEach(Engine.Scene.ToArray(), UnityEngine.Object.Destroy);
    }

    private static T Make<T>(float x, float z, bool collider = false) where T : Component, new()
    {
        var gameObject = new GameObject(typeof(T).Name);
        gameObject.transform.position = new Vector3(x, 0, z);
        if (collider)
        {
            gameObject.AddComponent<Collider>();
        }
        return gameObject.AddComponent<T>();
    }

    private static RaylightPuzzleManager MakePuzzle(RaylightEmissor[] emissors, params RaylightDestiny[] destinies)
    {
        var puzzle = Make<RaylightPuzzleManager>(0, -9);
        puzzle.rockItem = new GameObject("Rock");
        puzzle.raylightEmissorsBase = emissors;
        puzzle.raylightDestinies = destinies;
        return puzzle;
    }

    [Fact]
    public void LoopRenewsTheEffectAfterTheLimit()
    {
        Make<ARPGFXLoopScript>(2, 3).chosenEffect = new GameObject("Spark");
        Engine.Frame(1);
        var first = GameObject.Find("Spark(Clone)");
        Assert.Equal("(2.0, 0.0, 3.0)", first.transform.position.ToString());
        // At 2.5s the same clone must still exist; by 3.5s exactly one clone must remain, and it
        // must be a new one.
        Engine.Frame(1.5f);
        Assert.Same(first, GameObject.Find("Spark(Clone)"));
        Engine.Frame(1);
        Assert.NotSame(first, Assert.Single(Engine.Scene, g => g.name == "Spark(Clone)"));
    }

    [Fact]
    public void RotationTurnsAboutLocalOrWorldAxes()
    {
        var spinners = new[] { Make<ARPGFXRotation>(0, 0), Make<ARPGFXRotation>(0, 0) };
        spinners[1].rotateSpace = ARPGFXRotation.spaceEnum.World;
        foreach (var spinner in spinners)
        {
            spinner.rotateVector = new Vector3(0, 90, 0);
            spinner.transform.Rotate(90, 0, 0);
        }
        // For the local spinner, a 90-degree turn about its own tilted up axis is expected to take
        // (0, -1, 0) to (1, 0, 0). A turn about world Y leaves a vector lying on that axis where
        // it is.
        Engine.Frame(1);
        Assert.Equal("(1.0, 0.0, 0.0)", spinners[0].transform.forward.ToString());
        Assert.Equal("(0.0, -1.0, 0.0)", spinners[1].transform.forward.ToString());
    }

    [Fact]
    public void PuzzleCompletesOnceAllDestiniesAreLit()
    {
        var mirror = Make<RaylightEmissor>(0, 5, true);
        var mirrored = Make<RaylightDestiny>(5, 5, true);
        var puzzle = MakePuzzle([Make<RaylightEmissor>(0, 0), Make<RaylightEmissor>(20, 0)], mirrored, Make<RaylightDestiny>(20, 5, true));
        int completions = 0, unlit = 0;
        puzzle.OnPuzzleCompleted += () => completions++;
        mirrored.OnFinishedHitLight += _ => unlit++;
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.Equal(0, completions);
        // The mirror turns to face +x (destiny lit), then -z, where nothing has a collider (unlit
        // once), then +x again; completion must still be counted only once.
        foreach (float turn in new[] { 90f, 90, -90 })
        {
            mirror.transform.Rotate(0, turn, 0);
            Engine.Frame(1);
        }
        Assert.True(puzzle.rockItem.activeSelf);
        Assert.Equal(1, unlit);
        Assert.Equal(1, completions);
    }

    [Fact]
    public void ContextMenusFindDestiniesAndTurnMirrors()
    {
        var destinies = new[] { Make<RaylightDestiny>(5, 5), Make<RaylightDestiny>(9, 5) };
        var baseEmissor = Make<RaylightEmissor>(0, 0);
        var mirror = Make<RaylightEmissor>(0, 5, true);
        var puzzle = MakePuzzle([]);
        puzzle.SendMessage("SearchForLights");
        puzzle.SendMessage("RandomRotateLights");
        Assert.Equal(destinies, puzzle.raylightDestinies);
        Assert.Equal(1, baseEmissor.transform.forward.z);
        Assert.True(mirror.transform.forward.z < 0.5f);
    }

    [Fact]
    public void PickingTheRequiredRockCompletesPuzzle3()
    {
        var puzzle = MakePuzzle([]);
        int heard = 0;
        EventManager.StartListening("Puzzle3Complete", _ => heard++);
        Engine.Frame(1);
        puzzle.rockItem.SetActive(true);
        EventManager.TriggerEvent("RockPicked", 2);
        Assert.True(puzzle.rockItem.activeSelf);
        EventManager.TriggerEvent("RockPicked", 3);
        Assert.False(puzzle.rockItem.activeSelf);
        UnityEngine.Object.Destroy(puzzle.gameObject);
        // After the manager's object is destroyed, another pick must not raise Puzzle3Complete
        // again, so heard stays at 1.
        EventManager.TriggerEvent("RockPicked", 3);
        Assert.Equal(1, heard);
    }
}
