/*
 * Keeps props in slab slots. add reuses a freed slot before growing the list and numbers props 1,
 * 2, 3 and onward, never reusing a network id. remove only clears allocated, so the old data stays
 * until the slot is reused.
 */
using UnityEngine;

public unsafe class Props {
  public UnManagedList<Prop> slabs = new UnManagedList<Prop>();
  private int lastNetworkId;

  // takes the first free slot
  public Prop* add(PropPrototypeId prototypeId, Vector3 position, Vector3 eulerRotation) {
    var i = 0;
    while (i < slabs.size && slabs.get(i)->slabHeader.allocated) i++;
    if (i == slabs.size) slabs.add();

    var prop = slabs.get(i);
    *prop = new Prop {
      slabHeader = new SlabHeader { allocated = true },
      prototypeId = prototypeId,
      networkId = ++lastNetworkId,
      position = position,
      eulerRotation = eulerRotation,
    };
    return prop;
  }

  public void remove(Prop* prop) {
    prop->slabHeader.allocated = false;
  }
}
