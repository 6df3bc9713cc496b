/*
 * A toolbar that marks one of its selectable children with the "selected" class at a time.
 */
using System.Collections.Generic;
using UnityEngine.UIElements;

namespace VisualElements {
  public class ToolbarElement : VisualElement {
    private readonly List<VisualElement> selectable = new List<VisualElement>();

    public void AddSelectableElementToArray(VisualElement element) {
      selectable.Add(element);
      Add(element);
    }

    /// <summary>
    /// An index outside the list clears the class from every element.
    /// </summary>
    public void SelectByIndex(int index) {
      for (int i = 0; i < selectable.Count; i++) {
        selectable[i].EnableInClassList("selected", i == index);
      }
    }
  }
}
