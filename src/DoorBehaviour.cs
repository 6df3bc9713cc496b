// a door opens once its item is installed in upgrade slot 0
public class DoorBehaviour : PropBehaviour, IInteractable
{
    /// <summary>
    /// DoorSingleItem needs a HackSpike; any other prototype, here DoorGarageItem, needs an
    /// OverrideModule.
    /// </summary>
    private unsafe InventoryItemPrototypeId requiredItem =>
        world.get(propHandle)->prototypeId == PropPrototypeId.DoorSingleItem
            ? InventoryItemPrototypeId.HackSpike
            : InventoryItemPrototypeId.OverrideModule;

    /// <summary>
    /// Enabled only while at least one is held; with none held the prompt reads "Need" and is
    /// disabled.
    /// </summary>
    public void GetPrimaryVerb(out string text, out bool actionEnabled)
    {
        actionEnabled = world.data.inventory.getCount(requiredItem) > 0;
        text = (actionEnabled ? "Use " : "Need ") + InventoryItemPrototypes.instance[requiredItem].name;
    }

    /// <summary>
    /// Queued, so the item is taken and slot 0 filled only when UpgradePropData applies next frame,
    /// and it checks both again then.
    /// </summary>
    public unsafe void Interact(InteractionMode interactionMode)
    {
        SystemHolder.instance.inputActionManager.add(new UpgradePropData()
        {
            prop = new PropNetworkIdentifier(world.get(propHandle)), item = requiredItem
        });
    }

    /// <summary>
    /// Once slot 0 holds an item, the door offers nothing more.
    /// </summary>
    public unsafe bool IsInteractable(InteractionMode interactionMode)
    {
        return !world.get(propHandle)->getUpgraded(0);
    }
}
