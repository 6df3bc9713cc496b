/*
 * An object that can be disintegrated: its GameObject, a check, and the act itself.
 */
using UnityEngine;

public interface IDisintegrate
{
    GameObject GetGameObject();
    bool CanBeDisintegrated(InteractionMode interactionMode);
    void Disintegrate(InteractionMode interactionMode);
}
