/*
 * Holds the player's camera, interaction modes and HUD root. Start builds the HUD, lets every mode
 * set itself up in it, then activates mode 0. Update switches mode on a number key and updates
 * only the active mode. It then updates the quest log and tooltips and toggles the quest log on
 * Tab.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class PlayerObject : MonoBehaviour
{
    public Camera characterCamera;
    public InteractionMode[] interactionModes;
    public VisualElement uiRoot;
    private QuestLogElement questLog;
    private TooltipManagerElement tooltipManager;
    private int activeMode;

    private void Start()
    {
        uiRoot = new VisualElement();
        uiRoot.Add(new VisualElement() { name = "bottom-center" });
        uiRoot.Add(new VisualElement() { name = "crosshair-left" });
        uiRoot.Add(questLog = new QuestLogElement());
        uiRoot.Add(tooltipManager = new TooltipManagerElement());
        foreach (var mode in interactionModes)
        {
            mode.SetupMode(uiRoot);
        }
        interactionModes[activeMode].ActivateMode();
    }

    private void Update()
    {
        for (var i = 0; i < interactionModes.Length; i++)
        {
            // Alpha1 + i picks mode i, so Alpha3 picks the third mode. A locked mode's key does
            // nothing, and the active mode's own key deactivates and reactivates it.
            if (Input.GetKeyDown(KeyCode.Alpha1 + i) && interactionModes[i].IsUnlocked())
            {
                interactionModes[activeMode].DeactivateMode();
                activeMode = i;
                interactionModes[activeMode].ActivateMode();
            }
        }
        interactionModes[activeMode].ModeUpdate();
        questLog.update();
        tooltipManager.update();
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            questLog.ToggleVisibility();
        }
    }
}
