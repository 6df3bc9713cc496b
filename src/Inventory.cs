using System.Collections.Generic;

public class Inventory {
  private readonly Dictionary<InventoryItemPrototypeId, int> counts = new();

  public int getCount(InventoryItemPrototypeId id) {
    return counts.GetValueOrDefault(id);
  }

  public void add(InventoryItemPrototypeId id, int count) {
    counts[id] = getCount(id) + count;
  }

  // takes count of the item when that many are held
  public bool tryTake(InventoryItemPrototypeId id, int count) {
    if (getCount(id) < count) return false;
    add(id, -count);
    return true;
  }
}
