/*
 * Tool mode for placing and removing lamps. Each frame it finds an attach surface under the
 * interactor for placement. It also casts a separate ray that reaches layersToSearchForDestroy as
 * well, looking for a PlaceableLampBehavior to remove. Left click queues a placement action on the
 * input action manager, and right click disintegrates the lamp that was hit.
 */
using UnityEngine;

public class LightPlacerInteraction: InteractionMode
{
    private PropPrototypeId propPrototypeId;
    public LayerMask placableLayers;
    public LayerMask blockingLayers;
    public LayerMask layersToSearchForDestroy;
    private Utils.PlacementInfo lastInfo;

    public override ResearchId requiredResearch => ResearchId.Lights;
    
    public override string GetUIID()
    {
        return "light-mode";
    }

    public override string GetEnglishName()
    {
        return "Spawn Light mode";
    }

    public override void SetupMode(UnityEngine.UIElements.VisualElement root)
    {
        base.SetupMode(root);
        // The prop to place is fixed here, so placement relies on SetupMode having run.
        propPrototypeId = PropPrototypeId.PlaceableLamp;
    }

    public override void ActivateMode()
    {
        base.ActivateMode();
    }

    public override void ModeUpdate()
    {
        var result = Utils.GetAttachSurfaceAtCursor(interactorTransform.position, interactorTransform.forward, interactDistance, placableLayers | blockingLayers);
        PlaceableLampBehavior lamp = null; 
        ChangeLeftClickPrompt(result.valid ? "(LMB) Place Light" : "", true);
        if (Physics.Raycast(new Ray(interactorTransform.position, interactorTransform.forward), out RaycastHit hit, interactDistance, placableLayers | blockingLayers | layersToSearchForDestroy))
        {
            lamp = hit.collider.GetComponent<PlaceableLampBehavior>();
        }
        ChangeRightClickPrompt(lamp != null ? "(RMB) Remove Lamp" : "", true);
        // The light-unit count is only checked for being positive here; the cost goes with the
        // queued action.
        if (Input.GetMouseButtonDown(0) && result.valid && SystemHolder.instance.world.data.inventory.getCount(InventoryItemPrototypeId.LightUnit) > 0)
        {
            var data = new PlacePropWithCostData()
            {
                propPrototypeId = propPrototypeId,
                position = result.position,
                eulerRotation = Utils.alignObjectToSurface(result.normal),
                cost = 16
            };
            SystemHolder.instance.inputActionManager.add(data);
        }
        else if (Input.GetMouseButtonDown(1) && lamp != null)
        {
            // The lamp must also carry an IDisintegrate component, and removal goes through the
            // same Disintegrate call the disintegrator tool uses.
            lamp.GetComponent<IDisintegrate>().Disintegrate(this);
        }
    }
}
