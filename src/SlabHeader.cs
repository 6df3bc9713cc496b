/// <summary>
/// Tells whether a slab slot holds a live element; Props sets and clears it.
/// </summary>
public struct SlabHeader {
  public bool allocated;
}
