// Stand-in for Unity's UI controls: Selectable, Button (with the stand-in Click), InputField, Dropdown.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // Stand-in: a pointer click on the button. onClick runs when the button is active in
        // hierarchy, enabled, interactable and no full-screen raycast target drawn above it takes
        // the click first. Returns whether onClick ran.
        public bool Click()
        {
            if (!gameObject.activeInHierarchy || !enabled || !interactable || Blocked()) return false;
            EventSystem system = EventSystem.current;
            if (system != null) system.SetSelectedGameObject(gameObject);
            onClick.Invoke();
            return true;
        }

        bool Blocked()
        {
            foreach (Graphic g in Object.FindObjectsOfType<Graphic>())
                if (g.fullScreen && g.raycastTarget && g.enabled && g.gameObject.activeInHierarchy
                    && DrawnAbove(g.transform, transform))
                    return true;
            return false;
        }

        // Whether `top` is drawn above `below`: same root (Canvas), and the branch holding `top`
        // under their common ancestor is a later sibling than the branch holding `below`.
        static bool DrawnAbove(Transform top, Transform below)
        {
            List<Transform> a = Path(top), b = Path(below);
            if (a[0] != b[0]) return false;
            int i = 0;
            while (i < a.Count && i < b.Count && a[i] == b[i]) i++;
            if (i == a.Count || i == b.Count) return false; // one holds the other
            return a[i].GetSiblingIndex() > b[i].GetSiblingIndex();
        }

        static List<Transform> Path(Transform t)
        {
            List<Transform> path = new List<Transform>();
            for (; t != null; t = t.parent) path.Insert(0, t);
            return path;
        }
    }

    public class InputField : Selectable
    {
        public Text textComponent;
        string current = "";

        // As in Unity, the field shows its text in its text component.
        public string text
        {
            get { return current; }
            set { current = value ?? ""; if (textComponent != null) textComponent.text = current; }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        int index;

        // As Unity: ignored when unchanged or without options, clamped to the options, then onValueChanged.
        public int value
        {
            get { return index; }
            set
            {
                if (value == index || options.Count == 0) return;
                index = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(index);
            }
        }
    }
}
