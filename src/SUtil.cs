/*
 * ReleaseAssert always checks and throws on failure. DebugAssert calls, arguments included, are
 * compiled out unless DEBUG is defined. shuffle permutes the array in place, drawing each j from 0
 * to i.
 */
using System;
using System.Diagnostics;

public static class SUtil {
  public static void ReleaseAssert(bool condition, string message = "") {
    if (!condition) throw new Exception("Assertion failed: " + message);
  }

  [Conditional("DEBUG")]
  public static void DebugAssert(bool condition) {
    ReleaseAssert(condition);
  }

  // Fisher-Yates
  public static void shuffle<T>(T[] array, Random random) {
    for (int i = array.Length - 1; i > 0; i--) {
      var j = random.Next(i + 1);
      (array[i], array[j]) = (array[j], array[i]);
    }
  }
}
