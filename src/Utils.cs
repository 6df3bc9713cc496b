/*
 * Raycast helpers and a duration formatter. GetAttachSurfaceAtCursor returns an info even on a
 * miss, with valid false and a zero position and normal.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Utils {
  public class PlacementInfo {
    public bool valid;
    public Vector3 position;
    public Vector3 normal;
  }

  public static PlacementInfo GetAttachSurfaceAtCursor(Vector3 origin, Vector3 direction, float distance, int mask) {
    var valid = Physics.Raycast(new Ray(origin, direction), out var hit, distance, mask);
    return new PlacementInfo { valid = valid, position = hit.point, normal = hit.normal };
  }

  // the euler rotation that turns up onto the normal
  public static Vector3 alignObjectToSurface(Vector3 normal) {
    return Quaternion.FromToRotation(Vector3.up, normal).eulerAngles;
  }

  /// <summary>
  /// Only the nearest hit counts: if its object has no IAmMovable, this returns null even when a
  /// movable lies behind it.
  /// </summary>
  public static IAmMovable CheckMovableEndUnderCursor(Vector3 origin, Vector3 direction, float distance, int mask) {
    if (Physics.Raycast(new Ray(origin, direction), out var hit, distance, mask)) {
      return hit.collider.GetComponent<IAmMovable>();
    }

    return null;
  }

  // e.g. "1m 30s": from the largest unit that is not zero down to seconds
  public static string formatSecondsAsTime(double seconds) {
    // The cast truncates toward zero, so 59.9 gives "59s".
    var left = (long) seconds;
    var parts = new List<string>();

    foreach (var (size, unit) in new[] { (31536000L, "y"), (86400L, "d"), (3600L, "h"), (60L, "m"), (1L, "s") }) {
      // A unit is kept once a larger unit was, and seconds always are: 3725 gives "1h 2m 5s", 3600
      // gives "1h 0m 0s" and 0 gives "0s".
      if (left >= size || parts.Count > 0 || size == 1) parts.Add(left / size + unit);
      left %= size;
    }

    return string.Join(" ", parts);
  }
}
