/*
 * Base for each player tool mode: it holds the interactor transform and reach and manages the
 * mode's HUD pieces. SetupMode must run first to find the 'bottom-center' and 'crosshair-left'
 * containers. ActivateMode then adds a name label and left and right click prompts whose names
 * start with uiID, and DeactivateMode removes them. The prompt helpers look those elements up by
 * name, so they work only while the mode is active. ModeUpdate is the per-frame hook that
 * subclasses override.
 */
using UnityEngine;
using UnityEngine.UIElements;

public abstract class InteractionMode : MonoBehaviour
{
    public Transform interactorTransform;
    public Sprite toolbarSprite;
    public float interactDistance = 5f;
    protected VisualElement uiRoot;
    protected VisualElement toolNameElement;
    protected VisualElement interactionPromptElement;

    /// <summary>
    /// Element names are built from this ID, so each mode needs its own ID to keep its HUD elements
    /// apart.
    /// </summary>
    public string uiID => GetUIID();

    public string englishModeName => GetEnglishName();

    public abstract ResearchId requiredResearch { get; }

    public virtual string GetUIID()
    {
        return "default-mode";
    }

    public virtual string GetEnglishName()
    {
        return "Default Interaction mode";
    }

    public virtual void SetupMode(VisualElement root)
    {
        uiRoot = root;
        toolNameElement = root.Q<VisualElement>("bottom-center");
        interactionPromptElement = root.Q<VisualElement>("crosshair-left");
        // Both containers are emptied of whatever they held.
        toolNameElement.Clear();
        interactionPromptElement.Clear();    
    }

    protected void ChangeModeText(string text)
    {
        toolNameElement.Q<Label>(uiID+"-label").text = text;
    }

    protected void ChangeLeftClickPrompt(string text="", bool enabled=true)
    {
        // Q finds the element only after BuildModeLabel has added it; otherwise it returns null
        // and setAction throws.
        interactionPromptElement.Q<InteractionPromptElement>(uiID + "-left-click").setAction(text, enabled);
    }

    protected void ChangeRightClickPrompt(string text="", bool enabled=true)
    {
        interactionPromptElement.Q<InteractionPromptElement>(uiID + "-right-click")
            .setAction(text, enabled);
    }
    
    public virtual void ActivateMode()
    {
        Debug.Log("Activate " + GetEnglishName());
        BuildModeLabel();
        ChangeModeText(englishModeName);
        enabled = true;
    }

    private void BuildModeLabel()
    {
        var newLabel = new Label()
        {
            name = uiID + "-label"
        };
        newLabel.AddToClassList("hudtext");
        toolNameElement.Add(newLabel);

        var leftClick = Resources.Load<Sprite>("Glyphs/KeyboardMouse/mouse_left");
        var rightClick = Resources.Load<Sprite>("Glyphs/KeyboardMouse/mouse_right");

        interactionPromptElement.Add(new InteractionPromptElement()
        {
            name = uiID + "-left-click",
            icon = leftClick,
        });
        
        interactionPromptElement.Add(new InteractionPromptElement()
        {
            name = uiID + "-right-click",
            icon = rightClick,
        });
        
    }

    public virtual void DeactivateMode()
    {
        DestroyModeLabel();
        enabled = false;
    }

    public void DestroyModeLabel()
    {
        // The lookups start from uiRoot, so these names must be unique across the whole UI tree.
        var label = uiRoot.Q<Label>(uiID + "-label");
        toolNameElement.Remove(label);

        interactionPromptElement.Remove(uiRoot.Q<InteractionPromptElement>(uiID+"-left-click"));
        interactionPromptElement.Remove(uiRoot.Q<InteractionPromptElement>(uiID+"-right-click"));
    }

    public virtual void ModeUpdate()
    {
    }

    public virtual bool IsUnlocked()
    {
        // Reads the unlocked flag for requiredResearch from the world's research data, and
        // subclasses may override this.
        return SystemHolder.instance.world.data.researchData.getUnlocked(requiredResearch);
    }
}
