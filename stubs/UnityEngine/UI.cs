// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.Video: a Button's click is
// onClick.Invoke() (what the host's event system does on a tap); a VideoPlayer "plays" for its
// clip's length and then raises loopPointReached.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps sprites, UI colours, text and video settings as plain fields; UnityEvent runs a copy
    /// of its listeners, so one added during Invoke waits for the next call.
    /// </summary>
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) => listeners.Add(a);
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>Host: a tap on the button, as the event system delivers it.</summary>
        public void Click() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }
}

namespace UnityEngine.Video
{
    public enum VideoAspectRatio { NoScaling, FitVertically, FitHorizontally, FitInside, FitOutside, Stretch }

    public class VideoClip : Object
    {
        public double length;
        public VideoClip() { }
        public VideoClip(string name, double length) { this.name = name; this.length = length; }
    }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public VideoAspectRatio aspectRatio;
        public bool isLooping;
        public bool playOnAwake;
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public bool isPlaying { get; private set; }
        float endAt;

        /// <summary>
        /// Nothing is decoded or drawn, unlike Unity, which renders the clip; Play only times its
        /// length.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            endAt = Time.unscaledTime + (float)(clip?.length ?? 0);
            StandIn.EngineHost.EveryFrame(this, Tick);
        }
        public void Stop() => isPlaying = false;

        bool Tick()
        {
            if (!isPlaying) return false;
            if (Time.unscaledTime < endAt) return true;
            isPlaying = isLooping;
            endAt = Time.unscaledTime + (float)(clip?.length ?? 0);
            loopPointReached?.Invoke(this);
            return isPlaying;
        }
    }
}
