using UnityEngine;

// the hologram of a pipe being built, from its start point to toPos
public class FakePipeBody : MonoBehaviour
{
    public Vector3? fromPos;
    public Vector3 toPos;
    public GameObject pipeMesh;

    public void invalidate()
    {
        fromPos = null;
    }

    public void refreshMesh()
    {
        pipeMesh.SetActive(fromPos != null);
        if (fromPos == null)
        {
            return;
        }
        pipeMesh.transform.position = (fromPos.Value + toPos) / 2;
        pipeMesh.transform.LookAt(toPos);
    }
}
