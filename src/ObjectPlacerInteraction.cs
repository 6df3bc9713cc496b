/*
 * Tool mode for building new machines from a fixed list. SetupMode builds a toolbar of icons
 * flanked by Q and E glyphs, and ActivateMode shows it with the current choice selected. Each
 * frame a hologram is moved onto the surface under the interactor, and Q and E step through the
 * list. A left click queues a place-using-item action at the last valid surface and removes the
 * hologram. lastInfo carries the latest valid surface from DoPlacementHologram to
 * PlaceNewHologram.
 */
using UnityEngine;
using UnityEngine.UIElements;
using VisualElements;
using Label = UnityEngine.UIElements.Label;

public class ObjectPlacerInteraction: InteractionMode
{
    public GameObject hologram;
    public GameObject hologramPrefab;

    public float maxPlacementDistance = 5f;
    /// <summary>
    /// This order sets both the toolbar icon order and the index used by ChangeSelection and
    /// placement.
    /// </summary>
    private PropPrototypeId[] buildingOptions =
    {

        PropPrototypeId.BioVat,
        PropPrototypeId.Reducer,
        PropPrototypeId.Loom,
        PropPrototypeId.NanitePress,
        PropPrototypeId.Cauldron,
        PropPrototypeId.VendingMachine,
        PropPrototypeId.PlaceableLamp,
    };

    /// <summary>
    /// Index into buildingOptions, kept in range by ChangeSelection.
    /// </summary>
    protected int currentPlaceableIndex;
    
    public LayerMask layersToCheck;

    protected Utils.PlacementInfo lastInfo;

    protected ToolbarElement prefabBar;
    private VisualElement prefabBarHolder;

    public override ResearchId requiredResearch => ResearchId.MachineMoving;
    
    public override string GetUIID()
    {
        return "placer-mode";
    }

    public override string GetEnglishName()
    {
        return "Object Placer mode";
    }

    public override void SetupMode(VisualElement root)
    {
        base.SetupMode(root);

        prefabBar = new ToolbarElement()
        {
            name = "prefab-toolbar"
        };
        prefabBar.AddToClassList("small");

        var prevPromptThing = new VisualElement()
        {
            name = "left-prompt"
        };
        prevPromptThing.AddToClassList("prompt");
        // Glyph images are loaded from Resources by path, so those sprites must exist there.
        prevPromptThing.style.backgroundImage = new StyleBackground(Resources.Load<Sprite>("KeyboardGlyphs/Default/keyboard_q"));

        var nextPromptThing = new VisualElement()
        {
            name = "left-prompt"
        };
        nextPromptThing.AddToClassList("prompt");
        nextPromptThing.style.backgroundImage = new StyleBackground(Resources.Load<Sprite>("KeyboardGlyphs/Default/keyboard_e"));
        
        prefabBar.Add(prevPromptThing);

        // Element and sprite names come from the lowercased enum name, so each option needs a
        // matching 'Sprites/icon-' sprite.
        foreach (var option in buildingOptions)
        {
            var square = new VisualElement()
            {
                name = "icon-" + option.ToString().ToLower(),
            };
            square.AddToClassList("square-icon");
            square.style.backgroundImage = new StyleBackground(Resources.Load<Sprite>("Sprites/icon-"+option.ToString().ToLower()));
            prefabBar.AddSelectableElementToArray(square);
        }
        
        prefabBar.Add(nextPromptThing);

        // The holder is added to the mode-name container now and again on activation.
        prefabBarHolder = new VisualElement();
        prefabBarHolder.style.height = new StyleLength(StyleKeyword.Auto);
        prefabBarHolder.style.flexShrink = 0f;
        toolNameElement.Add(prefabBarHolder);

    }

    private void DoPlacementHologram()
    {
        // A hologram is spawned whenever there is none, including after the last one was placed or
        // removed.
        if (hologram == null)
        {
            SpawnHologram();
        }

        var result = Utils.GetAttachSurfaceAtCursor(interactorTransform.position, interactorTransform.forward,
            maxPlacementDistance, layersToCheck);

        if (result.valid)
        {
            hologram.transform.position = result.position;
            hologram.transform.LookAt(result.position + result.normal);
            hologram.transform.Rotate(new Vector3(90, 0, 0));
            lastInfo = result;
        }
        else if (hologram != null)
        {
            Destroy(hologram.gameObject);
            hologram = null;
        }
    }

    private void SpawnHologram()
    {
        var newHologram = Instantiate(hologramPrefab);
        hologram = newHologram;
    }

    protected virtual void ChangeSelection(int step)
    {
        // Adding the length keeps the sum non-negative for a step of -1. With 7 options, index 0
        // and step -1 give (7+0-1)%7 = 6, and index 6 with step 1 gives 0.
        int newIndex = (buildingOptions.Length + currentPlaceableIndex + step) % buildingOptions.Length;
        // Nothing changes when the step lands on the same index, as happens with a single option.
        if (newIndex == currentPlaceableIndex)
        {
            return;
        }

        currentPlaceableIndex = newIndex;
        prefabBar.SelectByIndex(newIndex);

    }

    protected virtual void PlaceNewHologram()
    {
        if (lastInfo == null)
        {
            return;
        }

        // Placement uses lastInfo rather than a fresh raycast, so it goes where the hologram was
        // last shown.
        if (lastInfo.valid)
        {
            SystemHolder.instance.inputActionManager.add(new PlacePropUsingItemData()
            {
                propPrototypeId = buildingOptions[currentPlaceableIndex],
                position = lastInfo.position,
                eulerRotation = Utils.alignObjectToSurface(lastInfo.normal),
            });
            Destroy(hologram);
            hologram = null;
            // Clearing both makes the next frame spawn a fresh hologram and need a new valid
            // surface.
            lastInfo = null;
        }
    }

    public override void ActivateMode()
    {
        base.ActivateMode();
        // Adding the holder again moves it after the label that base.ActivateMode just added.
        toolNameElement.Add(prefabBarHolder);
        prefabBarHolder.Add(prefabBar);
        prefabBar.SelectByIndex(currentPlaceableIndex);
    }

    public override void DeactivateMode()
    {
        base.DeactivateMode();
        // Only the toolbar is removed, and the holder stays in the container.
        prefabBarHolder.Remove(prefabBar);
        if (hologram != null)
        {
            Destroy(hologram.gameObject);
            hologram = null;
        }
        enabled = false;
    }

    public override void ModeUpdate()
    {
        DoPlacementHologram();
        ChangeLeftClickPrompt("", true);
        
        // if we have a hologram
        if (hologram != null)
        {
            if (lastInfo == null)
            {
                return;
            }
            if (lastInfo.valid)
            {
                ChangeLeftClickPrompt("LMB: Place "+buildingOptions[currentPlaceableIndex].ToString(), true);
            }
            else
            {
                ChangeLeftClickPrompt("Placement Blocked", true);
            }
        }
        // PlaceNewHologram is tried only while a hologram is present, which means the last surface
        // was valid.
        if (Input.GetMouseButtonDown(0))
        {
            if (hologram != null)
            {
                PlaceNewHologram();
            }
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            ChangeSelection(-1);
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            ChangeSelection(1);
        }
    }
}
