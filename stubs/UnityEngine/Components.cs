// Stand-in for the Unity engine: camera, animator, audio, sprite and 2D physics components, with only
// the members that the game's scripts and the example host use.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize;

        // The scene's active camera.
        public static Camera main => FindObjectOfType<Camera>();
    }

    public class Animator : Component
    {
        // Stands for the controller, which is art: the state that each bool parameter, set true, leads to.
        public readonly Dictionary<string, string> stateOnBool = new Dictionary<string, string>();
        string state = "";

        public void SetBool(string name, bool value)
        {
            if (value && stateOnBool.TryGetValue(name, out var next))
            {
                state = next;
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    public class AudioSource : Component
    {
        // For the host: the name of each source played, in order.
        public static readonly List<string> played = new List<string>();

        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(gameObject.name);
        }

        public void Stop() => isPlaying = false;
    }

    // Blank art.
    public class Sprite : Object
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        // The other object.
        public GameObject gameObject { get; internal set; }
    }
}
