/// <summary>
/// Anything that can build a TooltipElement for itself.
/// </summary>
public interface TooltipProvider {
  TooltipElement createTooltip();
}
