/// <summary>
/// Lets an object switch its highlight on and off when asked.
/// </summary>
public interface IGetHighlighted
{
    void HighlightOn();
    void HighlightOff();
}
