using UnityEngine;

public unsafe struct Prop {
  public SlabHeader slabHeader;
  public PropPrototypeId prototypeId;
  public int networkId;
  public Vector3 position;
  public Vector3 eulerRotation;
  // the item installed in each upgrade slot, None when empty
  public fixed byte upgrades[4];

  public bool getUpgraded(int slot) {
    return upgrades[slot] != (byte) InventoryItemPrototypeId.None;
  }
}
