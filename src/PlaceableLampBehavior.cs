/// <summary>
/// PropSyncer's behaviour for PlaceableLamp props; it adds nothing to PropBehaviour.
/// </summary>
public class PlaceableLampBehavior : PropBehaviour
{
}
