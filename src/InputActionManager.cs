/*
 * Runs the queued actions in the order they were added, then empties the queue;
 * SystemHolder.Update calls apply each frame.
 */
using System.Collections.Generic;

public class InputActionManager {
  private readonly List<IInputAction> queued = new List<IInputAction>();

  public void add(IInputAction action) {
    queued.Add(action);
  }

  public void apply(World world) {
    foreach (var action in queued) {
      action.apply(world);
    }

    queued.Clear();
  }
}
