/// <summary>
/// Names a connection point by its prop's network id and an index; PropSyncer leaves index 0.
/// </summary>
public struct ConnectionPointNetworkIdentifier {
  public PropNetworkIdentifier prop;
  public int index;
}
