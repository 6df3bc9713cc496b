/*
 * Pipe-building mode whose ModeUpdate calls doUpdate and then refreshes the preview mesh. It keeps
 * a temporary pipe body as the placement preview and invalidates it when the mode is left. The
 * helpers here test whether a straight pipe path is clear, pick the connection point under the
 * camera, move the preview's free end to where the camera looks, and swap the preview material
 * between good and bad.
 */
using System.Linq;
using UnityEngine;

public partial class PipeInteraction: InteractionMode
{
	public float interactionRange = 10f;
	public float maxPipeLength = 20f;
	public Camera mainCamera;
	private ConnectionPointBody highlighted;

	public GameObject pipeHologramPrefab;
	public Material goodPlacement;
	public Material badPlacement;
	public LayerMask layersToCheck;

	public LayerMask interactionBlockingLayers;
	public LayerMask pipeEndLayer;
	public LayerMask pipeLayer;
	public LayerMask pipesCannotIntersectWith;

	public PlacementTargetProvider.PlacementTypes pipesPlacedOn =
		PlacementTargetProvider.PlacementTypes.Pipes;

	private FakePipeBody temporaryPipeBody;

	private ConnectionPointNetworkIdentifier? buildingFromHandle = null;

	public bool DEBUG_NO_COST;
	

	public override ResearchId requiredResearch => ResearchId.Pipes;

	public override string GetUIID()
	{
		return "pipe-mode";
	}

	public override string GetEnglishName()
	{
		return "Pipe manipulation mode";
	}

	private float pipePlacementHeight = 0f;

	public override void SetupMode(UnityEngine.UIElements.VisualElement root)
	{
		base.SetupMode(root);
		SUtil.DebugAssert(pipeHologramPrefab != null);
		// The preview is created once and reused for the life of the mode.
		var meshObj = Instantiate(pipeHologramPrefab);
		temporaryPipeBody = meshObj.GetComponent<FakePipeBody>();
		buildingFromHandle = null;
	}

	public override void DeactivateMode()
	{
		base.DeactivateMode();
		// The mesh is refreshed straight after invalidating, rather than waiting for the next
		// ModeUpdate.
		temporaryPipeBody.invalidate();
		buildingFromHandle = null;
		temporaryPipeBody.refreshMesh();
	}

	public override void ModeUpdate()
	{
		doUpdate();
		temporaryPipeBody.refreshMesh();
	}

	private bool PipePathIsClear(Transform[] froms, Vector3 start, Vector3 end)
	{
		// The sweep starts 0.51 units out from start and ends at end. For example, start (0,0,0)
		// and end (0,0,10) give a sphere of radius 0.125 sweeping from z=0.51 for 9.49 units.
		float magnitude = (start - end).magnitude - 0.51f;
		Vector3 direction = (end - start).normalized;

		var rayHits = Physics.SphereCastAll(start + direction * 0.51f,
			0.125f, direction, magnitude, pipesCannotIntersectWith);

		// Hits on the preview, its direct children, the from transforms or their direct children
		// are ignored, and any other hit marks the path as blocked.
		foreach (var rayHit in rayHits)
		{
			if(rayHit.transform.parent == temporaryPipeBody.transform)
			{
				continue;
			}
			if (froms.ToList().Contains(rayHit.transform))
			{
				continue;
			}
			if (froms.ToList().Contains(rayHit.transform.parent))
			{
				continue;
			}
			if (rayHit.transform == temporaryPipeBody.transform)
			{
				continue;
			}
			return false;
		}
		return true;
	}

	private void UpdatePipeMeshMaterial(bool good)
	{
		temporaryPipeBody.pipeMesh.GetComponent<MeshRenderer>().material = good ? goodPlacement : badPlacement;
	}

	private void StartHighlightingPipeEnd(ConnectionPointBody end)
	{
		if (highlighted != null)
		{
			StopHighlightingPipeEnd();
		}
		// Any old highlight is cleared first through StopHighlightingPipeEnd. Only the reference
		// is kept, and nothing is lit.
		highlighted = end;

	}

	private void StopHighlightingPipeEnd()
	{
		highlighted = null;
	}

	private ConnectionPointBody CheckPipeEndUnderCursor()
	{
		// Blocking layers are in the mask, so a wall in front of a pipe end hides it.
		if (Physics.Raycast(new Ray(mainCamera.transform.position, mainCamera.transform.forward), out RaycastHit hit,
			5000f,
			pipeEndLayer | interactionBlockingLayers))
		{

			var pipeEndCollider = hit.collider.GetComponent<ConnectionInteractionCollider>();
			// Hits without a ConnectionInteractionCollider, such as blocking geometry, give null.
			if (pipeEndCollider == null)
			{
				return null;
			}
			var connectionBody = pipeEndCollider.GetConnectionPoint();

			if (connectionBody != null)
			{
				return connectionBody;
			}

		}
		return null;
	}

	private void UpdateCurrentPipeEndpoint()
	{
		// No layer mask is given, so any collider within interactionRange becomes the free end.
		if (Physics.Raycast(new Ray(mainCamera.transform.position, mainCamera.transform.forward), out RaycastHit hit,
			interactionRange))
		{
			temporaryPipeBody.toPos = hit.point;
		}
		else
		{
			// With nothing in range, the free end floats 3 units in front of the camera.
			temporaryPipeBody.toPos = mainCamera.transform.position + mainCamera.transform.forward * 3f;
		}
	}
}
