/*
 * Each sync walks every slot in order. A slot that was freed, or whose network id differs from the
 * one stored with its object, loses that object. An allocated slot then gets an object if it lacks
 * one, and every object takes its prop's position and rotation, so a MovePropData shows in the
 * frame it applies.
 */
using System.Collections.Generic;
using UnityEngine;

// one GameObject per allocated prop, by slot, made anew when the slot holds another prop
public unsafe class PropSyncer {
  private readonly Dictionary<int, (int networkId, GameObject gameObject)> objects = new();

  public GameObject tryGet(PropHandle handle) {
    // A slot with no entry gives the default tuple, whose gameObject is null.
    return objects.GetValueOrDefault(handle.slot).gameObject;
  }

  public void sync(World world) {
    for (int i = 0; i < world.props.slabs.size; i++) {
      var prop = world.props.slabs.get(i);
      var known = objects.GetValueOrDefault(i);

      if (known.gameObject != null && (!prop->slabHeader.allocated || known.networkId != prop->networkId)) {
        Object.Destroy(known.gameObject);
        objects.Remove(i);
        // Cleared so the block below rebuilds this slot in the same sync.
        known = default;
      }

      if (!prop->slabHeader.allocated) continue;

      if (known.gameObject == null) {
        known = (prop->networkId, create(prop, new PropHandle { slot = i }));
        objects[i] = known;
      }

      known.gameObject.transform.position = prop->position;
      known.gameObject.transform.eulerAngles = prop->eulerRotation;
    }
  }

  private GameObject create(Prop* prop, PropHandle handle) {
    // Layer 10 is the layer Scene's Props mask selects.
    var gameObject = new GameObject(prop->prototypeId.ToString()) { layer = 10 };
    gameObject.AddComponent<BoxCollider>();

    PropBehaviour behaviour = prop->prototypeId switch {
      PropPrototypeId.PlaceableLamp => gameObject.AddComponent<PlaceableLampBehavior>(),
      PropPrototypeId.DoorSingleItem or PropPrototypeId.DoorGarageItem => gameObject.AddComponent<DoorBehaviour>(),
      _ => gameObject.AddComponent<PropBehaviour>(),
    };
    behaviour.propHandle = handle;

    // None through VendingMachine get a point on layer 12, Scene's PipeEnds; PlaceableLamp and the
    // doors come later in the enum and get none.
    if (prop->prototypeId <= PropPrototypeId.VendingMachine) {
      // the machine's connection point, on its top
      var point = new GameObject("connection point") { layer = 12 };
      point.transform.parent = gameObject.transform;
      point.transform.localPosition = new Vector3(0, 0.5f, 0);
      point.AddComponent<BoxCollider>().size = Vector3.one * 0.4f;
      point.AddComponent<ConnectionPointBody>().id = new ConnectionPointNetworkIdentifier { prop = new PropNetworkIdentifier(prop) };
      point.AddComponent<ConnectionInteractionCollider>();
    }

    return gameObject;
  }
}
