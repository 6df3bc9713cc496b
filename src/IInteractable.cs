/*
 * Something the player can act on: it gives its prompt text and whether that prompt is enabled,
 * and it acts for each interaction mode.
 */
using UnityEngine;

public interface IInteractable
{
    void GetPrimaryVerb(out string text, out bool actionEnabled);
    void Interact(InteractionMode interactionMode);
    bool IsInteractable(InteractionMode interactionMode);
    GameObject GetGameObject();
}
