// Stand-in for the Unity engine: the UI, event-system and audio namespaces, with only the members that
// the game's scripts and the example host use.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class InputField : Component
    {
        public string text = "";
    }

    // The host presses it while an EventSystem is active.
    public class Button : Component
    {
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
    }

    public class StandaloneInputModule : Component
    {
        public bool forceModuleActive;
    }
}

namespace UnityEngine.Audio
{
    // Only so that the namespace exists: ManageSound.cs names it.
    public class AudioMixer : Object
    {
    }
}
