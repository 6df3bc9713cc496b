// installs the item in the prop's empty upgrade slot 0, taking it
public unsafe class UpgradePropData : IInputAction {
  public PropNetworkIdentifier prop;
  public InventoryItemPrototypeId item;

  public void apply(World world) {
    var target = prop.tryGet(world);

    if (target != null && !target->getUpgraded(0) && world.data.inventory.tryTake(item, 1)) {
      target->upgrades[0] = (byte) item;
    }
  }
}
