using UnityEngine;

public class PlayerObject : MonoBehaviour
{
    public Camera characterCamera;
}
