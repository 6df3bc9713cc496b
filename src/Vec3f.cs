/*
 * A plain three-float vector whose constructor sets all three components.
 */
namespace UMF {
  public struct Vec3f {
    public float x;
    public float y;
    public float z;

    public Vec3f(float x, float y, float z) {
      this.x = x;
      this.y = y;
      this.z = z;
    }
  }
}
