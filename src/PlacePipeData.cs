/// <summary>
/// Appends the endpoint pair to world.pipes as given; a repeated pair is appended again.
/// </summary>
public class PlacePipeData : IInputAction {
  public ConnectionPointNetworkIdentifier from;
  public ConnectionPointNetworkIdentifier to;

  public void apply(World world) {
    world.pipes.Add((from, to));
  }
}
