/// <summary>
/// Three flags per cell: whether it was visited, and whether its right and bottom sides are open.
/// </summary>
public struct Cell {
  public bool visited;
  public bool openRight;
  public bool openBottom;
}
