/*
 * Builds a lookup table of fluid descriptions, one per FluidPrototypeId, each with a display name,
 * a color and an icon sprite loaded from Resources. FluidPrototypes places each entry in an array
 * indexed by the id's numeric value, asserting that no id appears twice and that every defined id
 * has an entry; the indexer then reads by id. The static instance field is not assigned here.
 */
using System;
using System.Linq;
using UnityEngine;
using UMF;

public class FluidPrototype {
  public FluidPrototypeId id;
  public string englishName;
  public Vec3f color;
  public Sprite sprite;

  /// <summary>
  /// The name is the lowercased enum name, and the sprite path reuses it: Aether loads
  /// "Sprites/icon-aether". If the sprite is missing, the release assertion fails, so every listed
  /// id needs an icon asset, None included.
  /// </summary>
  public FluidPrototype(FluidPrototypeId id, Vec3f color = default) {
    this.id = id;
    englishName = id.ToString().ToLower();
    this.color = color;
    
    sprite = Resources.Load<Sprite>("Sprites/icon-" + this.id.ToString().ToLower());
    SUtil.ReleaseAssert(sprite != null, "Can't find icon-" + this.id.ToString().ToLower());
  }
}

public class FluidPrototypes {
  public static FluidPrototypes instance;
  private readonly FluidPrototype[] fluidPrototypes;

  public FluidPrototypes() {
    var prototypes = new FluidPrototype[] {
      new(FluidPrototypeId.None, new Vec3f(0, 0, 0)),
      new(FluidPrototypeId.Aether, new Vec3f(1f, 1f, 1f)),
      new(FluidPrototypeId.Drift, new Vec3f(1f, 1f, 1f)),
      new(FluidPrototypeId.Echo, new Vec3f(1f, 1f, 1f)),
      new(FluidPrototypeId.Flux, new Vec3f(0.8f, 0.165f, 0.843f)),
      new(FluidPrototypeId.Glimmer, new Vec3f(1f, 1f, 1f)),
      new(FluidPrototypeId.Neurogel, new Vec3f(1f, 1f, 1f)),
      new(FluidPrototypeId.Spark, new Vec3f(39f / 255f, 212f / 255f, 188f / 255f)),
      new(FluidPrototypeId.Void, new Vec3f(1f, 1f, 1f)),
      new(FluidPrototypeId.Matter, new Vec3f(211f / 255f, 248f / 255f, 0f)),
      new(FluidPrototypeId.Sludge, new Vec3f(165f / 255f, 88f / 255f, 0f)),
      new(FluidPrototypeId.Chunks, new Vec3f(255f / 255f, 137f / 255f, 0f)),
      new(FluidPrototypeId.Gel, new Vec3f(255f / 255f, 167f / 255f, 0f)),
      new(FluidPrototypeId.Filament, new Vec3f(255f / 255f, 183f / 255f, 47f / 255f)),
      new(FluidPrototypeId.Nanites, new Vec3f(0f, 209f / 255f, 0.05f)),
      new(FluidPrototypeId.Endo, new Vec3f(10f / 255f, 0.07f, 189f / 255f)),
      new(FluidPrototypeId.Exo, new Vec3f(1f, 7f / 255f, 0f)),
    };

    // The array length is the largest enum value plus one, so any gaps in the enum's numbering
    // leave null slots.
    var maxFluidPrototypeId = Enum.GetValues(typeof(FluidPrototypeId)).Cast<FluidPrototypeId>().Select(x => (int) x)
      .Max();
    fluidPrototypes = new FluidPrototype[maxFluidPrototypeId + 1];

    foreach (var x in prototypes) {
      SUtil.ReleaseAssert(fluidPrototypes[(int) x.id] == null, "");
      fluidPrototypes[(int) x.id] = x;
    }

    // Only defined enum values are checked, so adding an enum member without a matching prototype
    // above fails here at construction, while gap values may stay null.
    for (byte x = 0; x <= maxFluidPrototypeId; x++) {
      var fluidPrototypeId = (FluidPrototypeId) x;

      if (Enum.IsDefined(typeof(FluidPrototypeId), fluidPrototypeId)) {
        SUtil.ReleaseAssert(fluidPrototypes[x] != null, "");
      }
    }
  }

  /// <summary>
  /// Reads straight from the array: an undefined id that falls in a gap returns null rather than
  /// failing.
  /// </summary>
  public FluidPrototype this[FluidPrototypeId id] => fluidPrototypes[(byte) id];
}
