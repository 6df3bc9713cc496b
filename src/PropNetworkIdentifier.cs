// names a prop across frames: null once it is removed, even when its slot is reused
public unsafe struct PropNetworkIdentifier {
  public int networkId;

  public PropNetworkIdentifier(Prop* prop) {
    networkId = prop->networkId;
  }

  public Prop* tryGet(World world) {
    for (int i = 0; i < world.props.slabs.size; i++) {
      var prop = world.props.slabs.get(i);

      if (prop->slabHeader.allocated && prop->networkId == networkId) {
        return prop;
      }
    }

    return null;
  }
}
