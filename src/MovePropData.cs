/*
 * Sets the position and rotation of the prop found by network id; nothing happens if that prop is
 * gone by then.
 */
using UnityEngine;

public unsafe class MovePropData : IInputAction {
  public PropNetworkIdentifier prop;
  public Vector3 position;
  public Vector3 eulerRotation;

  public void apply(World world) {
    var target = prop.tryGet(world);
    if (target == null) return;

    target->position = position;
    target->eulerRotation = eulerRotation;
  }
}
