/*
 * Shows a tooltip for the TooltipProvider the player's camera is aimed at within 5 units, building
 * a new tooltip only when the target changes. update should run every frame; it compares the
 * current provider with the previous frame's by reference.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class TooltipManagerElement : VisualElement {
  private TooltipProvider previousTooltipProvider;
  private TooltipElement currentTooltip;

  public void update() {
    var mouseoverTooltipProvider = getTooltipProviderUnderCrosshair();

    // When the target changes, the old tooltip is dropped, and Clear removes every child of this
    // element.
    if (currentTooltip != null && !ReferenceEquals(mouseoverTooltipProvider, previousTooltipProvider)) {
      currentTooltip = null;
      Clear();
    }

    if (mouseoverTooltipProvider != null && !ReferenceEquals(mouseoverTooltipProvider, previousTooltipProvider)) {
      currentTooltip = mouseoverTooltipProvider.createTooltip();
      Add(currentTooltip);
    }

    if (currentTooltip != null) {
      currentTooltip.update();
    }

    previousTooltipProvider = mouseoverTooltipProvider;
  }

  private TooltipProvider getTooltipProviderUnderCrosshair() {
    const float maxDistance = 5f;
    var cameraTransform = SystemHolder.instance.playerObject.characterCamera.transform;

    // Only layers 10 and 14 are hit. The raycast stops at the nearest hit on those layers, so a
    // closer collider without a TooltipProvider yields null even if a provider lies behind it.
    var layerMask = (1 << 10) | (1 << 14);

    if (Physics.Raycast(
          new Ray(cameraTransform.position, cameraTransform.forward),
          out var hit,
          maxDistance,
          layerMask
        )) {
      var tooltipProvider = hit.collider.GetComponent<TooltipProvider>();

      if (tooltipProvider != null) {
        return tooltipProvider;
      }
    }

    return null;
  }
}
