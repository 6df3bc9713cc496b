/*
 * Tool mode that moves an existing prop in two stages. With nothing selected, it looks for a
 * movable under the camera, and a left click stores that prop's network identifier and handle.
 * Once a prop is selected, a hologram follows valid surfaces and the scroll wheel turns it. Right
 * click cancels, and left click queues a move action with the hologram's position and rotation.
 * selectedSomething picks the stage each frame, and the selection is dropped if the prop no longer
 * resolves in the world.
 */
using UnityEngine;

public interface IAmMovable
{
	PropHandle GetHandle();
	/// <summary>
	/// Default interface method, so implementers need not define it. It is called on the prop's
	/// synced object just before the move is queued.
	/// </summary>
	public void BeforeDeleted()
	{
	}
}


public class MoveObjectInteraction : InteractionMode
{	
    public GameObject hologramPrefab;
    public Camera mainCamera;

    /// <summary>
    /// Network identifier that goes into the queued move and is used each frame to test whether the
    /// prop still exists.
    /// </summary>
    private PropNetworkIdentifier currentlyMoving;
    private PropHandle selectedHandle;
    private bool selectedSomething = false;

    public float interactionRange = 10f;
    
    public LayerMask moveableLayers;
    public LayerMask layersToCheckForPlacement;
    public LayerMask interactionBlockingLayers;

    /// <summary>
    /// Yaw in degrees applied to the hologram; it is kept between moves.
    /// </summary>
    public float rotationAmount = 37;

    public override ResearchId requiredResearch => ResearchId.MachineMoving;

    private GameObject hologramInstance;

    private const float rotateSpeed = 6f;

    public override string GetUIID()
    {
	    return "move-mode";
    }

    public override string GetEnglishName()
    {
	    return "Move Machine mode";
    }
    
    public void Awake()
    {
	    // Replaces any inspector value with the first child camera, and the assert requires that
	    // one exists.
	    mainCamera = GetComponentInChildren<Camera>();
	    SUtil.ReleaseAssert(mainCamera != null);
    }

    public override void SetupMode(UnityEngine.UIElements.VisualElement root)
    {
	    base.SetupMode(root);
	    // One hologram is made here and reused, and afterwards it is only shown or hidden.
	    hologramInstance = Instantiate(hologramPrefab);
    }

    public override void DeactivateMode()
    {
	    base.DeactivateMode();
	    hologramInstance.SetActive(false);
    }

    /// <summary>
    /// unsafe is needed because world.get returns a pointer that is dereferenced with -&gt;.
    /// </summary>
    public override unsafe void ModeUpdate()
    {
	    base.ModeUpdate();
	    // Prompts are blanked first, so each branch sets only what applies this frame.
	    ChangeLeftClickPrompt("", true);
	    ChangeRightClickPrompt("", true);
	    // if something is selected, but the movable is gone, drop the selection
	    if (selectedSomething && currentlyMoving.tryGet(SystemHolder.instance.world) == null)
	    {
		    selectedSomething = false;
	    }
	    else if (!selectedSomething)
	    {
		    // Blocking layers in the mask let walls hide movables that are behind them.
		    var movable = Utils.CheckMovableEndUnderCursor(mainCamera.transform.position, mainCamera.transform.forward,
			    interactionRange, moveableLayers | interactionBlockingLayers);
		    if (movable != null)
		    {
			    var world = SystemHolder.instance.world;
			    var propHandle = movable.GetHandle();
			    var prototypeId = world.get(propHandle)->prototypeId;
			    ChangeLeftClickPrompt($"Move ({prototypeId})", true);
			    if (Input.GetMouseButtonDown(0))
			    {
				    currentlyMoving = new PropNetworkIdentifier(world.get(propHandle));
				    selectedHandle = propHandle;
				    selectedSomething = true;
				    hologramInstance.SetActive(true);
			    }
		    }
	    }
	    
	    else if (selectedSomething)
	    {
		    ChangeRightClickPrompt("Cancel placement", true);
		    if (Input.GetMouseButtonDown(1))
		    {
                selectedSomething = false; 
                hologramInstance.SetActive(false);
		    }
		    else
		    {
			    var result = Utils.GetAttachSurfaceAtCursor(mainCamera.transform.position,
				    mainCamera.transform.forward, interactionRange, layersToCheckForPlacement);
			    if (result.valid != true)
			    {
				    ChangeLeftClickPrompt("Can't place here", false);
			    }
			    else
			    {
				    // self rotation
				    rotationAmount += Input.mouseScrollDelta.y * rotateSpeed;

				    // The small offset along the normal keeps the hologram from sitting exactly in
				    // the surface.
				    hologramInstance.transform.position = result.position + result.normal * 0.01f;
				    hologramInstance.transform.LookAt(result.position + result.normal);
				    // LookAt points the forward axis along the normal, and the 90 degree turn
				    // about X then brings the up axis onto the normal, so the yaw below spins
				    // about the surface normal.
				    hologramInstance.transform.Rotate(new Vector3(90, 0, 0));

				    hologramInstance.transform.Rotate(new Vector3(0, rotationAmount, 0));
				    HologramInInteractionRange();

				    ChangeLeftClickPrompt("Place", true);
				    if (Input.GetMouseButtonDown(0))
				    {
					    SystemHolder.instance.syncer.propSyncer.tryGet(selectedHandle).GetComponent<IAmMovable>().
						    BeforeDeleted();
					    SystemHolder.instance.inputActionManager.add(new MovePropData()
					    {
						    prop = currentlyMoving, position = result.position,
						    eulerRotation = hologramInstance.transform.eulerAngles
					    });

					    // Resetting the selection sends the mode back to searching on the next
					    // frame.
					    currentlyMoving = default;
					    hologramInstance.SetActive(false);
					    selectedSomething = false;
				    }
			    }
		    }
	    }
    }
    
    private bool HologramInInteractionRange()
    {
	    if (hologramInstance == null)
	    {
		    return false;
	    }
	    return Vector3.Distance(transform.position, hologramInstance.transform.position) < interactionRange;
    }
}
