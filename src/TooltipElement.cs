using UnityEngine.UIElements;

// shows the prototype of the prop under the crosshair
public class TooltipElement : VisualElement {
  private readonly PropHandle prop;
  private readonly Label label = new Label();

  public TooltipElement(PropHandle prop) {
    this.prop = prop;
    Add(label);
  }

  public unsafe void update() {
    label.text = SystemHolder.instance.world.get(prop)->prototypeId.ToString();
  }
}
