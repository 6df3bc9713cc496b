// Stand-in for Unity's UI Toolkit (UnityEngine.UIElements): an element tree with names, class lists and the
// few style fields the game sets; nothing is laid out or drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UIElements
{
    public class VisualElement
    {
        public class UxmlFactory { }

        public string name;
        public VisualElement parent { get; private set; }
        public readonly Style style = new();
        private readonly List<VisualElement> children = new();
        private readonly HashSet<string> classes = new();

        /// <summary>
        /// Unlike Unity, where hierarchy reaches an element's own children beneath any
        /// contentContainer, this is the element itself, so hierarchy.Add and Add do the same.
        /// </summary>
        public VisualElement hierarchy => this;
        public IEnumerable<VisualElement> Children() => children;

        public void Add(VisualElement child)
        {
            child.parent?.Remove(child);
            child.parent = this;
            children.Add(child);
        }

        public void Remove(VisualElement child)
        {
            if (children.Remove(child)) child.parent = null;
        }

        public void Clear()
        {
            foreach (var child in children.ToArray()) Remove(child);
        }

        public void AddToClassList(string className) => classes.Add(className);
        public void RemoveFromClassList(string className) => classes.Remove(className);
        public bool ClassListContains(string className) => classes.Contains(className);

        public void EnableInClassList(string className, bool enable)
        {
            if (enable) AddToClassList(className);
            else RemoveFromClassList(className);
        }

        public T Q<T>(string name = null) where T : VisualElement =>
            this is T self && (name == null || this.name == name) ? self : children.Select(c => c.Q<T>(name)).FirstOrDefault(e => e != null);
    }

    public class Label : VisualElement
    {
        public string text;
    }

    public class Style
    {
        public DisplayStyle display;
        public StyleBackground backgroundImage;
        public StyleLength height;
        public float flexShrink;
    }

    public enum DisplayStyle { Flex, None }
    public enum StyleKeyword { Auto }

    // Nothing is drawn, so what these are made from is not kept.
    public struct StyleBackground
    {
        public StyleBackground(Sprite sprite) { }
    }

    public struct StyleLength
    {
        public StyleLength(StyleKeyword keyword) { }
    }

    public class UxmlFactory<T> { }
}
