/*
 * Shows one quest as title and description labels, read and written through the properties. The
 * completed class marks it done, and the offscreen class takes it off screen, which makes
 * Scene.HudText skip its texts.
 */
using UnityEngine.UIElements;

public class QuestItemElement : VisualElement {
  private readonly Label titleLabel = new Label();
  private readonly Label descriptionLabel = new Label();

  public string title {
    get => titleLabel.text;
    set => titleLabel.text = value;
  }

  public string description {
    get => descriptionLabel.text;
    set => descriptionLabel.text = value;
  }

  public QuestItemElement() {
    Add(titleLabel);
    Add(descriptionLabel);
  }

  public void setCompleted(bool completed) {
    EnableInClassList("completed", completed);
  }

  public void SetOnScreen() {
    RemoveFromClassList("offscreen");
  }

  public void SetOffScreen() {
    AddToClassList("offscreen");
  }
}
