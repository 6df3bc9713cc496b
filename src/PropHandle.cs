/// <summary>
/// A slot in Props.slabs; once the slot is reused, it names the new prop.
/// </summary>
public struct PropHandle {
  public int slot;
}
