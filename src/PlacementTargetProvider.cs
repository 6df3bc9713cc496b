/// <summary>
/// Holds an enum of placement kinds whose only value is Pipes.
/// </summary>
public class PlacementTargetProvider
{
    public enum PlacementTypes
    {
        Pipes,
    }
}
