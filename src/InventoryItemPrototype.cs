/*
 * Defines inventory item metadata (category, display name, optional recipe, placed building,
 * stackMod) and a registry of it. InventoryItemPrototypes creates each entry through a private
 * fluent Builder, then stores them in a fixed 23-slot array indexed by the id's byte value.
 * Construction asserts that there are no duplicates and that every defined nonzero id below 23 has
 * an entry. Items built without recipe() keep a null recipe.
 */
using System;
/// <summary>
/// The field defaults apply whenever an initializer leaves them out. For example, Congealer sets
/// only cost = 500, so it still requires ResearchId.Base.
/// </summary>
public class ItemRecipePrototype {
  public int cost = 0;
  public ResearchId requiredResearch = ResearchId.Base;
}

/// <summary>
/// placedBuildingId stays at the enum's default value unless the builder sets it. recipe stays null
/// when the builder never calls recipe(), as for Loom, GreenSlate, CapacityBottle, PlasmaCell,
/// Scrap and Substrate.
/// </summary>
public class InventoryItemPrototype {
  public InventoryItemPrototypeId id;
  public InventoryItemCategory category;
  public string name;
  public PropPrototypeId placedBuildingId;
  public ItemRecipePrototype recipe;
  /// <summary>
  /// Defaults to 1; among the entries below, only Obtainium and Platform set it, both to 5.
  /// </summary>
  public int stackMod = 1;
}

public class InventoryItemPrototypes {
  public static InventoryItemPrototypes instance;
  private readonly InventoryItemPrototype[] itemPrototypes;

  public InventoryItemPrototypes() {
    // The order of this list does not matter, because each entry is stored at its id's slot rather
    // than at its position.
    var prototypes = new InventoryItemPrototype[] {
      new Builder(InventoryItemPrototypeId.Obtainium, InventoryItemCategory.SpecialBuilding, "Obtainium")
        .stackMod(5)
        .recipe(new ItemRecipePrototype() { cost = 1, requiredResearch = ResearchId.Pipes })
        .build(),
      new Builder(InventoryItemPrototypeId.Platform, InventoryItemCategory.SpecialBuilding, "Platform")
        .stackMod(5)
        .recipe(new ItemRecipePrototype() { cost = 1, requiredResearch = ResearchId.Platforms })
        .build(),
      new Builder(InventoryItemPrototypeId.Congealer, InventoryItemCategory.Building, "Congealer")
        .recipe(new ItemRecipePrototype() { cost = 500 })
        .build(),
      new Builder(InventoryItemPrototypeId.Loom, InventoryItemCategory.Building, "Loom")
        .placedBuildingId(PropPrototypeId.Loom)
        .build(),
      new Builder(InventoryItemPrototypeId.BioVat, InventoryItemCategory.Building, "BioVat")
        .recipe(new ItemRecipePrototype() { cost = 500 })
        .placedBuildingId(PropPrototypeId.BioVat)
        .build(),
      new Builder(InventoryItemPrototypeId.Cauldron, InventoryItemCategory.Building, "Cauldron")
        .recipe(new ItemRecipePrototype() { cost = 500 })
        .placedBuildingId(PropPrototypeId.Cauldron)
        .build(),
      new Builder(InventoryItemPrototypeId.Reducer, InventoryItemCategory.Building, "Reducer")
        .recipe(new ItemRecipePrototype() { cost = 500 })
        .placedBuildingId(PropPrototypeId.Reducer)
        .build(),
      new Builder(InventoryItemPrototypeId.NanitePress, InventoryItemCategory.Building, "NanitePress")
        .recipe(new ItemRecipePrototype() { cost = 500 })
        .placedBuildingId(PropPrototypeId.NanitePress)
        .build(),
      new Builder(InventoryItemPrototypeId.VendingMachine, InventoryItemCategory.Building, "Vending machine")
        .recipe(new ItemRecipePrototype() { cost = 500 })
        .placedBuildingId(PropPrototypeId.VendingMachine)
        .build(),
      new Builder(InventoryItemPrototypeId.LightUnit, InventoryItemCategory.Building, "Light Unit")
        .recipe(new ItemRecipePrototype() { cost = 5, requiredResearch = ResearchId.Lights })
        .placedBuildingId(PropPrototypeId.PlaceableLamp)
        .build(),
      new Builder(InventoryItemPrototypeId.GreenSlate, InventoryItemCategory.UpgradeSlate, "Green upgrade slate")
        .build(),
      new Builder(InventoryItemPrototypeId.OverrideModule, InventoryItemCategory.UpgradeSlate, "Override Module")
        .recipe(new ItemRecipePrototype() { cost = 100, requiredResearch = ResearchId.OverrideModules })
        .build(),
      new Builder(InventoryItemPrototypeId.HackSpike, InventoryItemCategory.UpgradeSlate, "Hack Spike")
        .recipe(new ItemRecipePrototype() { cost = 60, requiredResearch = ResearchId.HackSpikes })
        .build(),
      new Builder(InventoryItemPrototypeId.PowerCell, InventoryItemCategory.UpgradeSlate, "Power Cell")
        .recipe(new ItemRecipePrototype() { cost = 100, requiredResearch = ResearchId.PowerCellManufacture })
        .build(),
      new Builder(InventoryItemPrototypeId.CapacityBottle, InventoryItemCategory.UpgradeSlate, "Capacity bottle")
        .build(),
      new Builder(InventoryItemPrototypeId.DisintegratorCharge, InventoryItemCategory.SpecialBuilding,
          "Disintegrator Charge")
        .recipe(new ItemRecipePrototype() { cost = 10, requiredResearch = ResearchId.DisintegrationTool })
        .build(),
      new Builder(InventoryItemPrototypeId.PlasmaCell, InventoryItemCategory.UpgradeSlate, "Plasma Cell")
        .build(),
      new Builder(InventoryItemPrototypeId.Scrap, InventoryItemCategory.UpgradeSlate, "Scrap")
        .build(),
      new Builder(InventoryItemPrototypeId.Substrate, InventoryItemCategory.UpgradeSlate, "Tech Substrate")
        .build(),
      new Builder(InventoryItemPrototypeId.EndGoalSink, InventoryItemCategory.SpecialBuilding, "Overclocker")
        .recipe(new ItemRecipePrototype() { cost = 10 })
        .build(),
      new Builder(InventoryItemPrototypeId.Recycler, InventoryItemCategory.SpecialBuilding, "Recycler")
        .recipe(new ItemRecipePrototype() { cost = 100 })
        .build(),
      new Builder(InventoryItemPrototypeId.Refinery, InventoryItemCategory.SpecialBuilding, "Refinery")
        .recipe(new ItemRecipePrototype() { cost = 100 })
        .build(),
    };

    // The size is a fixed 23 rather than being derived from the enum. An id whose byte value is 23
    // or more would index past the array in addItemPrototype, and the check loop below only covers
    // 0 to 22.
    var length = 23;
    itemPrototypes = new InventoryItemPrototype[length];

    // Asserting that the slot is empty makes two entries with the same id fail at construction
    // instead of one silently replacing the other.
    void addItemPrototype(InventoryItemPrototype prototype) {
      SUtil.ReleaseAssert(itemPrototypes[(byte) prototype.id] == null, "");
      itemPrototypes[(byte) prototype.id] = prototype;
    }

    foreach (var x in prototypes) {
      addItemPrototype(x);
    }

    for (byte x = 0; x < length; x++) {
      var prototypeId = (InventoryItemPrototypeId) x;

      // Id 0 is exempt, so the enum's zero value may stay without a prototype. Every other defined
      // value below 23 must have been listed above.
      if (Enum.IsDefined(typeof(InventoryItemPrototypeId), prototypeId) && prototypeId != 0) {
        SUtil.ReleaseAssert(itemPrototypes[(byte) prototypeId] != null, "");
      }
    }
  }

  /// <summary>
  /// Id 0, or any undefined value below 23, returns null; values of 23 or more throw from the array
  /// access.
  /// </summary>
  public InventoryItemPrototype this[InventoryItemPrototypeId id] => itemPrototypes[(byte) id];

  /// <summary>
  /// Wraps one prototype that every setter mutates and returns itself for chaining. build returns
  /// that same instance rather than a copy, so setters called after build would still change the
  /// stored prototype.
  /// </summary>
  private class Builder {
    private readonly InventoryItemPrototype prototype = new();

    public Builder(InventoryItemPrototypeId id, InventoryItemCategory category, string name) {
      prototype.id = id;
      prototype.category = category;
      prototype.name = name;
    }

    public Builder stackMod(int stackMod) {
      prototype.stackMod = stackMod;
      return this;
    }

    public Builder placedBuildingId(PropPrototypeId placedBuildingId) {
      prototype.placedBuildingId = placedBuildingId;
      return this;
    }

    public Builder recipe(ItemRecipePrototype recipe) {
      prototype.recipe = recipe;
      return this;
    }

    public InventoryItemPrototype build() {
      return prototype;
    }
  }
}
