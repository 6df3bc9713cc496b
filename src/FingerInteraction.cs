/*
 * General interaction mode. Each frame a ray from the interactor picks the IInteractable under it
 * and highlights the object that interactable names. A left click calls Interact when
 * IsInteractable allows it, and the interactable's primary verb becomes the left-click prompt. The
 * highlighted object is the only state kept between frames.
 */
using UnityEngine;


public class FingerInteraction : InteractionMode
{
    protected GameObject _highlighted;
    public LayerMask interactionLayerMask;
    public LayerMask blockingLayerMask;

    public override ResearchId requiredResearch => ResearchId.Base;
    
    public override string GetUIID()
    {
        return "finger-mode";
    }

    public override string GetEnglishName()
    {
        return "Interaction mode";
    }

    

    protected void InteractWithHighlighted()
    {
        _highlighted.GetComponent<IInteractable>().Interact(this);
        // Clearing after the call means the next frame's raycast highlights the object again if it
        // is still there.
        ChangeHighlight(null);
    }

    

    protected void ChangeHighlight(GameObject newHighlight=null)
    {
        if (_highlighted != null)
        {
            _highlighted.GetComponent<IGetHighlighted>()?.HighlightOff();
        }
            
        _highlighted = newHighlight;
            
        if (_highlighted != null)
        {
            _highlighted.GetComponent<IGetHighlighted>()?.HighlightOn();
        }
    }
    
    protected void UpdateInteractionUI()
    {
        if (_highlighted != null && _highlighted.GetComponent<IInteractable>() != null)
        {
            var interactable = _highlighted.GetComponent<IInteractable>();
            if (interactable != null && interactable.IsInteractable(this))
            {
                // The interactable supplies both the prompt text and whether the prompt shows as
                // enabled.
                interactable.GetPrimaryVerb(out string text, out var enabled);
                ChangeLeftClickPrompt(text, enabled);
            }
        }
        else
        {
            ChangeLeftClickPrompt("", true);
            // Right-click is cleared only here and on activation, because this mode never sets a
            // right-click action.
            ChangeRightClickPrompt("", true);
        }
    }

    public override void ActivateMode()
    {
        base.ActivateMode();
        UpdateInteractionUI();
        ChangeRightClickPrompt("", true);
    }

    public override void ModeUpdate()
    {
        if (Physics.Raycast(new Ray(interactorTransform.position, interactorTransform.forward), out RaycastHit hit,
            interactDistance, interactionLayerMask|blockingLayerMask))
        {
            IInteractable interactable = hit.collider.GetComponent<IInteractable>();
            if (interactable != null)
            {
                if (_highlighted == null || _highlighted != interactable.GetGameObject())
                {
                    ChangeHighlight(interactable.GetGameObject());
                }
            }
            else if (_highlighted != null)
            {
                    ChangeHighlight(null);
            }
        }
        else
        {
            if (_highlighted != null)
            {
                ChangeHighlight(null);
            }
        }

        

        // Highlighting does not check IsInteractable, so it is checked here before acting.
        if (Input.GetKeyDown(KeyCode.Mouse0) && _highlighted && _highlighted.GetComponent<IInteractable>() != null
            && _highlighted.GetComponent<IInteractable>().IsInteractable(this))
        {
            InteractWithHighlighted();
        }

        UpdateInteractionUI();
    }

    
    /// <summary>
    /// This mode is always available, whatever the research data says.
    /// </summary>
    public override bool IsUnlocked()
    {
        return true;
    }
}
