/// <summary>
/// Prop kinds, where order matters: PropSyncer gives every value up to VendingMachine a connection
/// point.
/// </summary>
public enum PropPrototypeId {
  None = 0,
  BioVat,
  Reducer,
  Loom,
  NanitePress,
  Cauldron,
  VendingMachine,
  PlaceableLamp,
  DoorSingleItem,
  DoorGarageItem,
}
