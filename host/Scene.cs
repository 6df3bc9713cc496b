// The engine's part of the game, and no more: the scene that the game's Unity scene would hold, a frame run
// for each line of input, and the HUD's visible text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Builds the scene in code and drives it for the host: Build first, then for each input line Step,
/// then HudText.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Bit n selects layer n: Ground is the floor's layer 8, Props is layer 10 where PropSyncer
    /// puts props, and PipeEnds is layer 12 of their connection points.
    /// </summary>
    private const int Ground = 1 << 8, Props = 1 << 10, PipeEnds = 1 << 12, Pipes = 1 << 13;

    public static unsafe PlayerObject Build()
    {
        FrameRunner.Reset();
        // Its top face is at y 0, so a prop at y 0.5 with a unit collider rests on it.
        var floor = new GameObject("Floor") { layer = 8 };
        floor.transform.position = new Vector3(0, -0.5f, 0);
        floor.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

        // AddComponent runs Awake at once, so world already exists below. Added before the player,
        // it updates first each frame, so actions the player queues apply on the frame after.
        var systems = new GameObject("SystemHolder").AddComponent<SystemHolder>();
        // A door is only world data until the first frame's sync gives it an object.
        systems.world.props.add(PropPrototypeId.DoorSingleItem, new Vector3(0, 0.5f, 3), Vector3.zero);
        systems.world.props.add(PropPrototypeId.DoorGarageItem, new Vector3(3, 0.5f, 3), Vector3.zero);

        var hologram = new GameObject("Hologram");
        var pipeHologram = new GameObject("Pipe hologram");
        var pipeMesh = new GameObject("Pipe mesh");
        pipeMesh.transform.parent = pipeHologram.transform;
        pipeMesh.AddComponent<MeshRenderer>();
        pipeHologram.AddComponent<FakePipeBody>().pipeMesh = pipeMesh;

        var player = new GameObject("Player");
        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.transform.parent = player.transform;
        // As a child 1 above the player, the camera moves with the player when the at command
        // runs.
        camera.transform.position = new Vector3(0, 1, 0);
        var playerObject = player.AddComponent<PlayerObject>();
        playerObject.characterCamera = camera;
        systems.playerObject = playerObject;

        var finger = player.AddComponent<FingerInteraction>();
        finger.interactionLayerMask = Props;
        finger.blockingLayerMask = Ground;
        var pipe = player.AddComponent<PipeInteraction>();
        pipe.mainCamera = camera;
        pipe.pipeHologramPrefab = pipeHologram;
        pipe.goodPlacement = new Material() { name = "good" };
        pipe.badPlacement = new Material() { name = "bad" };
        pipe.layersToCheck = Ground;
        pipe.interactionBlockingLayers = Ground | Props;
        pipe.pipeEndLayer = PipeEnds;
        pipe.pipeLayer = Pipes;
        pipe.pipesCannotIntersectWith = Props;
        var move = player.AddComponent<MoveObjectInteraction>();
        move.hologramPrefab = hologram;
        move.moveableLayers = Props;
        move.layersToCheckForPlacement = Ground;
        move.interactionBlockingLayers = Ground;
        var placer = player.AddComponent<ObjectPlacerInteraction>();
        placer.hologramPrefab = hologram;
        placer.layersToCheck = Ground;
        var light = player.AddComponent<LightPlacerInteraction>();
        light.placableLayers = Ground;
        light.layersToSearchForDestroy = Props;
        var disintegrator = player.AddComponent<DisintegratorTool>();
        var paint = player.AddComponent<PipePaintTool>();
        paint.pipeLayer = Pipes;
        // The order sets the keys: Alpha1 selects finger, Alpha2 pipe, and so on up to Alpha7 for
        // paint; finger is active first.
        playerObject.interactionModes = new InteractionMode[] { finger, pipe, move, placer, light, disintegrator, paint };
        foreach (var mode in playerObject.interactionModes)
        {
            mode.interactorTransform = camera.transform;
        }
        return playerObject;
    }

    // look X Y Z, at X Y Z, key NAME, scroll N, wait SECONDS; anything else is a plain frame.
    public static void Step(PlayerObject player, string line)
    {
        // A blank line gives no words, so it runs a plain frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture makes "0.5" parse under any locale; a missing or malformed number
        // throws.
        float number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        var deltaTime = 1 / 60f;
        switch (words.FirstOrDefault())
        {
            // For example, look 0 0.5 3 faces the first door's centre from the start position.
            case "look": player.characterCamera.transform.LookAt(new Vector3(number(1), number(2), number(3))); break;
            case "at": player.transform.position = new Vector3(number(1), number(2), number(3)); break;
            // The name must match a KeyCode name exactly, or it throws. Like scroll, the press
            // lasts only the frame run below, which clears input at its end.
            case "key": Input.Press(Enum.Parse<KeyCode>(words[1])); break;
            case "scroll": Input.mouseScrollDelta = new Vector2(0, number(1)); break;
            // Only this frame gets the value, so wait 2 advances tweens two seconds in one frame.
            case "wait": deltaTime = number(1); break;
        }
        FrameRunner.Run(deltaTime);
    }

    /// <summary>
    /// Needs one frame first, since PlayerObject.Start builds uiRoot; visible texts "A" and "B"
    /// give "A | B".
    /// </summary>
    public static string HudText(PlayerObject player) => string.Join(" | ", Texts(player.uiRoot));

    /// <summary>
    /// An element's own label text comes before its children's. A subtree with display None or the
    /// offscreen class is skipped whole, and null or empty texts are dropped.
    /// </summary>
    private static IEnumerable<string> Texts(VisualElement element) =>
        element.style.display == DisplayStyle.None || element.ClassListContains("offscreen")
            ? Enumerable.Empty<string>()
            : element.Children().SelectMany(Texts).Prepend((element as Label)?.text).Where(text => !string.IsNullOrEmpty(text));
}
