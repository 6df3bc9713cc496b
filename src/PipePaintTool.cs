/*
 * Paint mode available with the base research; its per-frame update does nothing.
 */
using UnityEngine;

public class PipePaintTool : InteractionMode
{
	public float interactionRange = 10f;
    public LayerMask pipeLayer;

    public override ResearchId requiredResearch => ResearchId.Base;

    public override string GetUIID()
    {
	    return "paint-mode";
    }

    public override string GetEnglishName()
    {
	    return "Paint mode";
    }

    public override void ModeUpdate()
    {
    }
}
