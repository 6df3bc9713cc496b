/*
 * Tool mode that highlights any object with an IDisintegrate component under the interactor's
 * forward ray, and disintegrates it on left click when that object allows it. ModeUpdate runs each
 * frame in a fixed order: it raycasts, moves the highlight through ChangeHighlight, handles the
 * click, then sets the left-click prompt from the highlighted object's state.
 */
using UnityEngine;

public class DisintegratorTool: InteractionMode
{
    protected GameObject _highlighted;

    public override ResearchId requiredResearch => ResearchId.DisintegrationTool;
    
    public override string GetUIID()
    {
        return "disintegrator-mode";
    }

    public override string GetEnglishName()
    {
        return "Disintegrator mode";
    }

    /// <summary>
    /// Turns off the old object's highlight before storing and lighting the new one, and passing
    /// null only clears it. Objects without IGetHighlighted are still tracked but are not lit.
    /// </summary>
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
    
    
    
    public override void ModeUpdate()
    {
        // No layer mask is given, so any collider within interactDistance can end the ray and
        // clear the highlight.
        if (Physics.Raycast(new Ray(interactorTransform.position, interactorTransform.forward), out RaycastHit hit,
            interactDistance))
        {
            IDisintegrate interactable = hit.collider.GetComponent<IDisintegrate>();
            if (interactable != null)
            {
                // The highlight changes only when the target object changes, so HighlightOn is not
                // sent again every frame for the same object.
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
        
        // The click is checked after the highlight update, so it acts on what the ray hit this
        // frame.
        if (Input.GetKeyDown(KeyCode.Mouse0) && _highlighted && _highlighted.GetComponent<IDisintegrate>() != null)
        {
            if (_highlighted.GetComponent<IDisintegrate>().CanBeDisintegrated(this))
            {
                DisintegrateHighlighted();
            }
        }

        UpdateInteractionUI();
    }
    
    protected void UpdateInteractionUI()
    {
        if (_highlighted != null && _highlighted.GetComponent<IDisintegrate>() != null)
        {
            var interactable = _highlighted.GetComponent<IDisintegrate>();
            if (interactable != null)
            {
                if (interactable.CanBeDisintegrated(this))
                {
                    ChangeLeftClickPrompt("(LMB) Disintegrate", true);
                }
                else
                {
                    // Shown when an object is highlighted but CanBeDisintegrated refuses this
                    // tool.
                    ChangeLeftClickPrompt("Need item", true);
                }                
            }
        }
        else
        {
            ChangeLeftClickPrompt("", true);
        }
    }
    
    protected void DisintegrateHighlighted()
    {
        _highlighted.GetComponent<IDisintegrate>().Disintegrate(this);
        // Dropping the highlight at once keeps it off the disintegrated object, and the next
        // raycast picks a new target.
        ChangeHighlight(null);
    }
}
