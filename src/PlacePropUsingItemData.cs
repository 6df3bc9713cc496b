/*
 * Tries item prototypes in enum order; the first one whose placedBuildingId matches and that is
 * held gives up one unit to place the prop. A match that isn't held doesn't stop the search, and
 * with none held nothing happens.
 */
using System;
using UnityEngine;

// places the prop, taking one of the item that builds it
public unsafe class PlacePropUsingItemData : IInputAction {
  public PropPrototypeId propPrototypeId;
  public Vector3 position;
  public Vector3 eulerRotation;

  public virtual void apply(World world) {
    foreach (InventoryItemPrototypeId id in Enum.GetValues(typeof(InventoryItemPrototypeId))) {
      if (InventoryItemPrototypes.instance[id]?.placedBuildingId == propPrototypeId && world.data.inventory.tryTake(id, 1)) {
        world.props.add(propPrototypeId, position, eulerRotation);
        return;
      }
    }
  }
}
