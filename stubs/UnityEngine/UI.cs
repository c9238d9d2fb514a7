// Stand-in for UnityEngine.UI and UnityEngine.Events: texts, images, buttons with their click
// listeners, and the canvas scaler.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        /// <summary>The host's side: stretched over the whole screen and drawn over everything, it takes every click while active.</summary>
        public bool coversScreen;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution { get; set; }
    }
}
