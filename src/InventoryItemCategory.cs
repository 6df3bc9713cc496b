/// <summary>
/// The three categories an inventory item can be grouped under.
/// </summary>
public enum InventoryItemCategory {
  Building,
  SpecialBuilding,
  UpgradeSlate,
}
