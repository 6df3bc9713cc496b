// a player's action, applied to the world at the start of the next frame
public interface IInputAction {
  void apply(World world);
}
