/*
 * The GameObject side of a prop: it holds the slot handle PropSyncer gives it and reads the world
 * through SystemHolder. Disintegration is offered while a DisintegratorCharge is held. It queues a
 * RemovePropData naming the prop by network id, so the removal applies next frame and does nothing
 * if the prop is gone by then.
 */
using UnityEngine;

public class PropBehaviour : MonoBehaviour, IAmMovable, IDisintegrate, IGetHighlighted, TooltipProvider
{
    public PropHandle propHandle;
    public bool highlighted;

    protected World world => SystemHolder.instance.world;

    public PropHandle GetHandle()
    {
        return propHandle;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public bool CanBeDisintegrated(InteractionMode interactionMode)
    {
        return world.data.inventory.getCount(InventoryItemPrototypeId.DisintegratorCharge) > 0;
    }

    public unsafe void Disintegrate(InteractionMode interactionMode)
    {
        SystemHolder.instance.inputActionManager.add(new RemovePropData() { prop = new PropNetworkIdentifier(world.get(propHandle)) });
    }

    public void HighlightOn()
    {
        highlighted = true;
    }

    public void HighlightOff()
    {
        highlighted = false;
    }

    public TooltipElement createTooltip()
    {
        return new TooltipElement(propHandle);
    }
}
