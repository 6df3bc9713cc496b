using UnityEngine;

public class SystemHolder : MonoBehaviour
{
    public static SystemHolder instance;
    public World world;
    public InputActionManager inputActionManager;
    public Syncer syncer;
    public PlayerObject playerObject;
}
