/*
 * Holds player data, prop slabs, and pipes as connection-point pairs; get returns a handle's slot
 * whether it is allocated or not.
 */
using System.Collections.Generic;

public unsafe class World {
  public WorldData data = new WorldData();
  public Props props = new Props();
  public List<(ConnectionPointNetworkIdentifier from, ConnectionPointNetworkIdentifier to)> pipes = new();

  public Prop* get(PropHandle handle) {
    return props.slabs.get(handle.slot);
  }
}
