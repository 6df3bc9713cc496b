using UnityEngine;

public partial class PipeInteraction
{
	// Idle: the pipe end under the cursor is highlighted and LMB starts a pipe from it. Building: the highlighted
	// end is the start; the hologram runs to the cursor, or to another pipe end, where LMB places the pipe.
	private void doUpdate()
	{
		ChangeLeftClickPrompt("", true);
		ChangeRightClickPrompt("", true);
		var end = CheckPipeEndUnderCursor();

		if (buildingFromHandle == null)
		{
			if (end == null)
			{
				StopHighlightingPipeEnd();
				return;
			}
			StartHighlightingPipeEnd(end);
			ChangeLeftClickPrompt("(LMB) Start pipe", true);
			if (Input.GetMouseButtonDown(0))
			{
				buildingFromHandle = end.id;
				temporaryPipeBody.fromPos = end.transform.position;
			}
			return;
		}

		ChangeRightClickPrompt("(RMB) Cancel", true);
		if (Input.GetMouseButtonDown(1) || highlighted == null)
		{
			buildingFromHandle = null;
			temporaryPipeBody.invalidate();
			return;
		}

		var onOtherEnd = end != null && end != highlighted;
		if (onOtherEnd)
		{
			temporaryPipeBody.toPos = end.transform.position;
		}
		else
		{
			UpdateCurrentPipeEndpoint();
		}

		var start = temporaryPipeBody.fromPos.Value;
		var tooLong = (temporaryPipeBody.toPos - start).magnitude > maxPipeLength;
		var good = onOtherEnd && !tooLong &&
			PipePathIsClear(new[] { highlighted.transform.parent, end.transform.parent }, start, temporaryPipeBody.toPos);
		UpdatePipeMeshMaterial(good);
		ChangeLeftClickPrompt(good ? "(LMB) Place pipe" : !onOtherEnd ? "End the pipe on a pipe end" : tooLong ? "Pipe too long" : "Pipe path blocked", good);

		if (good && Input.GetMouseButtonDown(0))
		{
			SystemHolder.instance.inputActionManager.add(new PlacePipeData() { from = buildingFromHandle.Value, to = end.id });
			buildingFromHandle = null;
			temporaryPipeBody.invalidate();
		}
	}
}
