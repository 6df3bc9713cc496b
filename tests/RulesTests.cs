/*
 * Rule tests that run without a scene: the prototype registries, the maze generator's drawn output
 * and its connectivity, time formatting, and input actions applied to a World. Each test builds
 * its own World or registry. Parallel runs are disabled because the maze test redirects the global
 * Console output and another test replaces the static InventoryItemPrototypes instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class RulesTests
{
    [Fact]
    public void RegistriesHoldEveryId()
    {
        var fluids = new FluidPrototypes();
        // Each prototype must carry the same id it is indexed by.
        foreach (var id in Enum.GetValues<FluidPrototypeId>()) Assert.Equal(id, fluids[id].id);
        Assert.Equal(0.843f, fluids[FluidPrototypeId.Flux].color.z);

        var items = new InventoryItemPrototypes();
        // The first enum value is skipped and not looked up; every other id must resolve to its
        // own prototype.
        foreach (var id in Enum.GetValues<InventoryItemPrototypeId>().Skip(1)) Assert.Equal(id, items[id].id);
        var obtainium = items[InventoryItemPrototypeId.Obtainium];
        // A tuple compares stack size, recipe cost and required research in a single assertion.
        Assert.Equal((5, 1, ResearchId.Pipes), (obtainium.stackMod, obtainium.recipe.cost, obtainium.recipe.requiredResearch));
        Assert.Equal(PropPrototypeId.BioVat, items[InventoryItemPrototypeId.BioVat].placedBuildingId);
    }

    [Theory]
    [InlineData(7, 5)]
    [InlineData(3, 7)]
    public void MazeReachesEveryCellWithinClosedEdges(int width, int height)
    {
        var maze = new LevelGeneratorSystem();
        // generate draws the maze as text, so Console output goes to a StringWriter while it runs
        // and is restored straight after.
        var (console, drawn) = (Console.Out, new StringWriter());
        Console.SetOut(drawn);
        maze.generate(width, height);
        Console.SetOut(console);

        // There are two text rows per maze row, every row ends in a wall, and the last row is
        // solid: 7 by 5 gives 10 lines and a last line of 14 '#'.
        var lines = drawn.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2 * height, lines.Length);
        Assert.All(lines, line => Assert.EndsWith("#", line));
        Assert.Equal(new string('#', 2 * width), lines[^1]);
        // Breadth-first search from (0, 0) over open sides; because seen.Add returns false for a
        // cell already reached, each cell is queued only once.
        var seen = new HashSet<(int, int)> { (0, 0) };
        var todo = new Queue<(int x, int y)>(seen);
        while (todo.Count > 0)
        {
            var (x, y) = todo.Dequeue();
            foreach (var (d, nx, ny) in new[] { (Direction.Up, x, y - 1), (Direction.Down, x, y + 1), (Direction.Left, x - 1, y), (Direction.Right, x + 1, y) })
            {
                if (maze.getOpen(x, y, d) && seen.Add((nx, ny))) todo.Enqueue((nx, ny));
            }
        }
        // Every cell must be reached and no step may leave the grid, which proves the outer edges
        // are closed; 3 by 7 must reach 21 cells.
        Assert.Equal(width * height, seen.Count);
        Assert.All(seen, p => Assert.True(p.Item1 >= 0 && p.Item1 < width && p.Item2 >= 0 && p.Item2 < height));
    }

    [Fact]
    public void SecondsFormatFromTheLargestUnit()
    {
        // 315360000 seconds is ten 365-day years, and every lower unit is still written as zero;
        // 90 seconds starts at minutes instead.
        Assert.Equal("10y 0d 0h 0m 0s", Utils.formatSecondsAsTime(315360000.0));
        Assert.Equal("1m 30s", Utils.formatSecondsAsTime(90));
    }

    [Fact]
    public void PlacingTakesTheItemOrTheScrap()
    {
        InventoryItemPrototypes.instance = new InventoryItemPrototypes();
        var world = new World();
        var actions = new InputActionManager();
        // Queues both kinds of placement and applies them as one batch.
        void place()
        {
            actions.add(new PlacePropUsingItemData { propPrototypeId = PropPrototypeId.Loom, position = Vector3.one });
            actions.add(new PlacePropWithCostData { propPrototypeId = PropPrototypeId.PlaceableLamp, cost = 16 });
            actions.apply(world);
        }

        // With no Loom item and only 15 Scrap against a cost of 16, neither action places a prop.
        world.data.inventory.add(InventoryItemPrototypeId.Scrap, 15);
        place();
        Assert.Equal(0, world.props.slabs.size);

        // With one Loom and 20 Scrap, the Loom goes into slot 0 at y 1 (from Vector3.one) and the
        // lamp into slot 1. That leaves 0 Looms and 20 - 16 = 4 Scrap.
        world.data.inventory.add(InventoryItemPrototypeId.Loom, 1);
        world.data.inventory.add(InventoryItemPrototypeId.Scrap, 5);
        place();
        Assert.Equal((PropPrototypeId.Loom, 1f), (world.props.slabs.get(0)->prototypeId, world.props.slabs.get(0)->position.y));
        Assert.Equal(PropPrototypeId.PlaceableLamp, world.props.slabs.get(1)->prototypeId);
        Assert.Equal((0, 4), (world.data.inventory.getCount(InventoryItemPrototypeId.Loom), world.data.inventory.getCount(InventoryItemPrototypeId.Scrap)));
    }

    [Fact]
    public void ActionsOnPropsThatAreGoneOrFull()
    {
        var world = new World();
        // The identifier keeps the new prop's network id so it can be resolved again later.
        var door = new PropNetworkIdentifier(world.props.add(PropPrototypeId.DoorSingleItem, Vector3.zero, Vector3.zero));
        var upgrade = new UpgradePropData { prop = door, item = InventoryItemPrototypeId.HackSpike };
        // No HackSpike is held yet, so tryTake fails and slot 0 stays empty.
        upgrade.apply(world);
        Assert.False(door.tryGet(world)->getUpgraded(0));

        // The second apply finds slot 0 already filled and takes nothing, so one of the two spikes
        // remains.
        world.data.inventory.add(InventoryItemPrototypeId.HackSpike, 2);
        upgrade.apply(world);
        upgrade.apply(world);
        Assert.True(door.tryGet(world)->getUpgraded(0));
        Assert.Equal(1, world.data.inventory.getCount(InventoryItemPrototypeId.HackSpike));

        // After removal a new Loom may reuse the freed slot. The old identifier must still resolve
        // to null, and the move must leave the Loom where it is.
        new RemovePropData { prop = door }.apply(world);
        var other = world.props.add(PropPrototypeId.Loom, Vector3.zero, Vector3.zero);
        new MovePropData { prop = door, position = Vector3.one }.apply(world);
        Assert.True(door.tryGet(world) == null);
        Assert.Equal(Vector3.zero, other->position);
    }
}
