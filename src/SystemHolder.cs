using UnityEngine;

public class SystemHolder : MonoBehaviour
{
    public static SystemHolder instance;
    public World world;
    public InputActionManager inputActionManager;
    public Syncer syncer;
    public PlayerObject playerObject;

    private void Awake()
    {
        instance = this;
        FluidPrototypes.instance = new FluidPrototypes();
        InventoryItemPrototypes.instance = new InventoryItemPrototypes();
        world = new World();
        inputActionManager = new InputActionManager();
        syncer = new Syncer();
        new LevelGeneratorSystem().generate(8, 8);
    }

    // the actions queued in the last frame change the world, then the GameObjects follow it
    private void Update()
    {
        inputActionManager.apply(world);
        syncer.sync(world);
    }
}
