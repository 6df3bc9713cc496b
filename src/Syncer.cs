// brings the GameObjects in line with the world
public class Syncer {
  public PropSyncer propSyncer = new PropSyncer();

  public void sync(World world) {
    // Props are the only part of the world pushed out here.
    propSyncer.sync(world);
  }
}
