/*
 * Scene tests drive a freshly built scene with text lines (look at a point, press a key, wait) and
 * then check the HUD text and the World. xUnit creates a new instance for each test, so each one
 * starts from its own Scene.Build. The tests rely on the built level putting a single-item door in
 * prop slot 0, near (0, 0.5, 3), and a garage door in slot 1.
 */
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

// Each job through the scene as the host builds it, frames run by the stand-in.
public unsafe class SceneTests
{
    private readonly PlayerObject player = Scene.Build();
    private World world => SystemHolder.instance.world;

    /// <summary>
    /// Steps one frame per line and returns the HUD text after the last one. A trailing empty line
    /// runs one more frame, in which the actions queued by a click are applied.
    /// </summary>
    private string Run(params string[] lines)
    {
        foreach (var line in lines) Scene.Step(player, line);
        return Scene.HudText(player);
    }

    /// <summary>
    /// Scans only the allocated slots and returns the first prop of that prototype, or null, so
    /// removed props are not found.
    /// </summary>
    private Prop* Find(PropPrototypeId id)
    {
        for (var i = 0; i < world.props.slabs.size; i++)
        {
            var prop = world.props.slabs.get(i);
            if (prop->slabHeader.allocated && prop->prototypeId == id) return prop;
        }
        return null;
    }

    /// <summary>
    /// Makes a GameObject with a BoxCollider on layer 10 at the given point; callers add a
    /// passthrough component that points it at a prop's object.
    /// </summary>
    private GameObject ColliderAt(Vector3 position)
    {
        var gameObject = new GameObject("Panel") { layer = 10 };
        gameObject.transform.position = position;
        gameObject.AddComponent<BoxCollider>();
        return gameObject;
    }

    [Fact]
    public void FingerOpensADoorWithItsItem()
    {
        // The prompt turns from "Need" to "Use" once a spike is held. The click frame queues the
        // upgrade and the empty frame applies it, taking the spike.
        Assert.Contains("Need Hack Spike", Run("look 0 0.5 3"));
        world.data.inventory.add(InventoryItemPrototypeId.HackSpike, 1);
        Assert.Contains("Use Hack Spike", Run(""));
        Run("key Mouse0", "");
        Assert.True(Find(PropPrototypeId.DoorSingleItem)->getUpgraded(0));
        Assert.Equal(0, world.data.inventory.getCount(InventoryItemPrototypeId.HackSpike));

        // The garage door in slot 1 is reached through a separate collider whose passthrough
        // targets its synced GameObject.
        var garage = SystemHolder.instance.syncer.propSyncer.tryGet(new PropHandle { slot = 1 });
        ColliderAt(new Vector3(-3, 0.5f, 3)).AddComponent<IInteractablePassthrough>().target = garage;
        world.data.inventory.add(InventoryItemPrototypeId.OverrideModule, 1);
        Assert.Contains("Use Override Module", Run("look -3 0.5 3"));
        Run("key Mouse0", "");
        Assert.True(Find(PropPrototypeId.DoorGarageItem)->getUpgraded(0));
    }

    [Fact]
    public void DisintegratorRemovesAProp()
    {
        // Alpha6 picks the disintegrator. Without a charge the click only shows "Need item"; with
        // one, the door is removed and its synced object for slot 0 is gone as well.
        world.data.researchData.unlocked.Add(ResearchId.DisintegrationTool);
        Assert.Contains("Need item", Run("key Alpha6", "look 0 0.5 3", "key Mouse0", ""));
        world.data.inventory.add(InventoryItemPrototypeId.DisintegratorCharge, 1);
        Assert.Contains("(LMB) Disintegrate", Run(""));
        Run("key Mouse0", "");
        Assert.True(Find(PropPrototypeId.DoorSingleItem) == null);
        Assert.False(SystemHolder.instance.syncer.propSyncer.tryGet(new PropHandle { slot = 0 }));
    }

    [Fact]
    public void LightPlacerPlacesAndRemovesALamp()
    {
        // Alpha5 picks the light placer. The lamp lands at the looked-at z of 1.5, and looking at
        // it then offers removal with RMB.
        world.data.researchData.unlocked.Add(ResearchId.Lights);
        world.data.inventory.add(InventoryItemPrototypeId.LightUnit, 1);
        world.data.inventory.add(InventoryItemPrototypeId.Scrap, 16);
        Assert.Contains("(LMB) Place Light", Run("key Alpha5", "look 0 0 1.5"));
        Assert.Contains("(RMB) Remove Lamp", Run("key Mouse0", ""));
        Assert.Equal(1.5f, Find(PropPrototypeId.PlaceableLamp)->position.z, 3);
        Run("key Mouse1", "");
        Assert.True(Find(PropPrototypeId.PlaceableLamp) == null);
    }

    [Fact]
    public void MoveModeMovesAMachineAndRightClickCancels()
    {
        // The Loom lands in slot 2, after the two doors, and a panel at (2, 0.5, 1.5) stands in
        // for it as a move target.
        world.data.researchData.unlocked.Add(ResearchId.MachineMoving);
        world.props.add(PropPrototypeId.Loom, new Vector3(-2, 0, 2), Vector3.zero);
        Run("key Alpha3");
        var loom = SystemHolder.instance.syncer.propSyncer.tryGet(new PropHandle { slot = 2 });
        ColliderAt(new Vector3(2, 0.5f, 1.5f)).AddComponent<IAmMoveablePassthrough>().passTarget = loom.GetComponent<PropBehaviour>();

        Assert.Contains("Move (Loom)", Run("look 2 0.5 1.5"));
        // The Loom is picked up, then dropped where the player looks, so its x becomes 1.
        Assert.Contains("Place", Run("key Mouse0", "look 1 0 1"));
        Run("key Mouse0", "");
        Assert.Equal(1f, Find(PropPrototypeId.Loom)->position.x, 3);

        Assert.Contains("Move (Loom)", Run("look 1 0 1"));
        // This time RMB cancels the move before LMB, so the later click places nothing and x stays
        // 1.
        Assert.Contains("Cancel placement", Run("key Mouse0", "look -1 0 1"));
        Run("key Mouse1", "key Mouse0", "");
        Assert.Equal(1f, Find(PropPrototypeId.Loom)->position.x, 3);
    }

    [Fact]
    public void PlacerPlacesTheMachineChosenWithQAndE()
    {
        world.data.researchData.unlocked.Add(ResearchId.MachineMoving);
        world.data.inventory.add(InventoryItemPrototypeId.Reducer, 1);
        // Alpha4 picks the placer; the E, E, Q presses end on the Reducer, whose toolbar icon gets
        // the "selected" class, and placing it uses up the single Reducer item.
        Assert.Contains("LMB: Place Reducer", Run("key Alpha4", "key E", "key E", "key Q", "look 0 0 1.5"));
        Assert.True(player.uiRoot.Q<VisualElement>("icon-reducer").ClassListContains("selected"));
        Run("key Mouse0", "");
        Assert.True(Find(PropPrototypeId.Reducer) != null);
        Assert.Equal(0, world.data.inventory.getCount(InventoryItemPrototypeId.Reducer));
    }

    [Fact]
    public void PipeJoinsTwoMachinesWhenShortEnough()
    {
        // The machines sit 4 apart on x. The first pipe between them is placed, which makes one
        // pipe.
        world.data.researchData.unlocked.Add(ResearchId.Pipes);
        world.props.add(PropPrototypeId.BioVat, new Vector3(-2, 0, 2), Vector3.zero);
        world.props.add(PropPrototypeId.Loom, new Vector3(2, 0, 2), Vector3.zero);
        Assert.Contains("(LMB) Start pipe", Run("key Alpha2", "look -2 0.5 2"));
        Assert.Contains("(LMB) Place pipe", Run("key Mouse0", "look 2 0.5 2"));
        Run("key Mouse0", "");
        Assert.Single(world.pipes);

        ((PipeInteraction) player.interactionModes[1]).maxPipeLength = 1;
        Assert.Contains("Pipe too long", Run("look -2 0.5 2", "key Mouse0", "look 2 0.5 2"));
        Run("key Mouse0", "");
        Assert.Single(world.pipes);
    }

    [Fact]
    public void NumberKeysSwitchToUnlockedModes()
    {
        // Without Pipes research, Alpha2 leaves the mode unchanged. After unlocking it switches,
        // and Alpha1 switches back.
        Assert.StartsWith("Interaction mode", Run("key Alpha2"));
        world.data.researchData.unlocked.Add(ResearchId.Pipes);
        Assert.StartsWith("Pipe manipulation mode |", Run("key Alpha2"));
        Assert.StartsWith("Interaction mode |", Run("key Alpha1"));
    }

    [Fact]
    public void QuestLogFollowsTheChaptersAndToggles()
    {
        // Each goal change moves the log to the next chapter. Writing into a door's slot 0 opens
        // it without any action.
        var goals = world.data.goalData;
        Assert.Contains("Open the door", Run(""));
        Find(PropPrototypeId.DoorSingleItem)->upgrades[0] = 1;
        Assert.Contains("Unlock tech", Run(""));
        goals.hasBeenToSubstrateMaker = true;
        Assert.Contains("Unlocking Pipes", Run(""));
        goals.hasEverUnlockedPipes = true;
        Assert.Contains("Explore", Run(""));
        // Three more opened single-item doors move the log on to the big-door chapter.
        for (var i = 0; i < 3; i++) world.props.add(PropPrototypeId.DoorSingleItem, new Vector3(10 + 2 * i, 0.5f, 10), Vector3.zero)->upgrades[0] = 1;
        Assert.Contains("Open the big door", Run(""));
        Find(PropPrototypeId.DoorGarageItem)->upgrades[0] = 1;
        Assert.Contains("Craft a machine", Run(""));
        goals.machinesMade = 1;
        Assert.Contains("Raise life support to 10y 0d 0h 0m 0s", Run(""));
        goals.lifeSupportHasBeenOverFirstThreshold = true;
        Assert.Contains("YOU'RE WINNER", Run(""));

        // Tab hides the log and a second Tab shows it again; "wait 5" lets each change finish
        // before the HUD is read.
        Assert.DoesNotContain("YOU'RE WINNER", Run("key Tab", "wait 5"));
        Assert.Contains("YOU'RE WINNER", Run("key Tab", "wait 5"));
    }

    [Fact]
    public void TooltipShowsThePropUnderTheCrosshair()
    {
        // While the player looks at the door, the prototype name is the last HUD segment; it
        // disappears when the player looks at a point without it.
        Assert.EndsWith("| DoorSingleItem", Run("look 0 0.5 3"));
        Assert.DoesNotContain("Door", Run("look 0 0 1"));
    }
}
