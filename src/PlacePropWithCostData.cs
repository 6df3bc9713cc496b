// places the prop, taking cost Scrap
public class PlacePropWithCostData : PlacePropUsingItemData {
  public int cost;

  public override unsafe void apply(World world) {
    if (world.data.inventory.tryTake(InventoryItemPrototypeId.Scrap, cost)) {
      world.props.add(propPrototypeId, position, eulerRotation);
    }
  }
}
