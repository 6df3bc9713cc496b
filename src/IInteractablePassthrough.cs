/*
 * Lets a collider object act as an IInteractable by forwarding every call to the IInteractable on
 * target, so target must carry one. Returning target's GameObject makes interaction modes
 * highlight and track the target rather than this object.
 */
using UnityEngine;

public class IInteractablePassthrough : MonoBehaviour, IInteractable
{
	public GameObject target;

	private void Awake()
	{
	}

	public void GetPrimaryVerb(out string text, out bool actionEnabled)
	{
		target.GetComponent<IInteractable>().GetPrimaryVerb(out text, out actionEnabled);
	}

	public void Interact(InteractionMode interactionMode)
	{
		target.GetComponent<IInteractable>().Interact(interactionMode);
	}

	public bool IsInteractable(InteractionMode interactionMode)
	{
		return target.GetComponent<IInteractable>().IsInteractable(interactionMode);
	}

	public GameObject GetGameObject()
	{
		return target.GetComponent<IInteractable>().GetGameObject();
	}
}
