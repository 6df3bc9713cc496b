/// <summary>
/// Frees the prop found by network id; nothing happens if it is already gone.
/// </summary>
public unsafe class RemovePropData : IInputAction {
  public PropNetworkIdentifier prop;

  public void apply(World world) {
    var target = prop.tryGet(world);
    if (target != null) world.props.remove(target);
  }
}
