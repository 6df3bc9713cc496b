/*
 * A growable native array whose capacity runs 0, 16, 48, 112 as add fills it. Each growth
 * reallocates and leaves earlier get pointers stale; get expects 0 <= i < size.
 */
using System.Runtime.InteropServices;

public unsafe class UnManagedList<T> where T : unmanaged {
  private T* data;
  private int capacity;
  public int size { get; private set; }

  public T* get(int i) {
    return data + i;
  }

  // appends a zeroed element; growing moves the elements
  public void add() {
    if (size == capacity) {
      capacity = capacity * 2 + 16;
      data = (T*) NativeMemory.Realloc(data, (nuint) (capacity * sizeof(T)));
    }

    data[size] = default;
    size += 1;
  }
}
