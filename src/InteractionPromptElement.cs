/*
 * A prompt label that hides when its text is null or empty and gets the disabled class when its
 * action can't be taken; it starts hidden.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class InteractionPromptElement : VisualElement {
  public Sprite icon;
  private readonly Label label = new Label();

  public InteractionPromptElement() {
    Add(label);
    setAction("", true);
  }

  public void setAction(string text, bool enabled) {
    label.text = text;
    style.display = string.IsNullOrEmpty(text) ? DisplayStyle.None : DisplayStyle.Flex;
    EnableInClassList("disabled", !enabled);
  }
}
