/*
 * A row-major grid in native memory: (x, y) is element y * width + x, so (2, 1) with width 4 is
 * element 6. Contents are undefined until zeroMemory, and get expects a point that isPointValid
 * accepts.
 */
using System.Runtime.InteropServices;

public unsafe struct UnManagedArray2D<T> where T : unmanaged {
  private readonly T* data;
  public readonly int width;
  public readonly int height;

  public UnManagedArray2D(int width, int height) {
    this.width = width;
    this.height = height;
    data = (T*) NativeMemory.Alloc((nuint) (width * height), (nuint) sizeof(T));
  }

  public T* get(int x, int y) {
    return data + y * width + x;
  }

  public void zeroMemory() {
    NativeMemory.Clear(data, (nuint) (width * height * sizeof(T)));
  }

  public bool isPointValid(int x, int y) {
    return x >= 0 && y >= 0 && x < width && y < height;
  }
}
