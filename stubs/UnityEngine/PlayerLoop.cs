// Stand-in for the Unity engine: the engine's own loop, which the example host drives. It runs frames
// (Start, Update, 2D physics, deferred destroys) and loads the scenes registered with SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // The loaded scene's objects and those kept by DontDestroyOnLoad, in the order they were made.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroying = new HashSet<GameObject>();
        internal static int? sceneToLoad;
        static readonly HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // The engine as it starts: no object, kept or not, and nothing pending.
        public static void Reset()
        {
            objects.Clear();
            destroying.Clear();
            touching.Clear();
            sceneToLoad = null;
            Time.timeScale = 1;
            AudioSource.played.Clear();
            Application.hasQuit = false;
        }

        // Runs one frame; true when a scene was loaded at its end. Objects made during the frame start
        // on the next one.
        public static bool RunFrame()
        {
            var frame = objects.ToArray();
            foreach (var go in frame)
            {
                foreach (var script in Scripts(go))
                {
                    if (!script.started && go.activeInHierarchy)
                    {
                        script.started = true;
                        Send(script, "Start");
                    }
                }
            }
            foreach (var go in frame)
            {
                foreach (var script in Scripts(go))
                {
                    if (script.started && go.activeInHierarchy)
                    {
                        Send(script, "Update");
                    }
                }
            }
            Physics(frame);
            TakeOut(destroying.ToArray());
            destroying.Clear();
            if (sceneToLoad is not int index)
            {
                return false;
            }
            sceneToLoad = null;
            Load(index);
            return true;
        }

        static void Load(int index)
        {
            var (name, build) = SceneManager.scenes[index];
            TakeOut(objects.Where(o => !o.kept).ToArray());
            touching.Clear();
            SceneManager.activeSceneName = name;
            build();
            foreach (var go in objects.ToArray())
            {
                foreach (var script in Scripts(go))
                {
                    Send(script, "OnLevelWasLoaded");
                }
            }
        }

        static void TakeOut(GameObject[] gone)
        {
            foreach (var go in gone)
            {
                objects.Remove(go);
                go.destroyed = true;
            }
        }

        // Bodies move by their velocity; then two active boxes that begin to overlap, one of them at
        // least on a body, each get OnCollisionEnter2D once.
        static void Physics(GameObject[] frame)
        {
            var boxes = frame.Where(o => o.activeInHierarchy && o.GetComponent<BoxCollider2D>() != null).ToList();
            foreach (var go in frame.Where(o => o.activeInHierarchy))
            {
                var body = go.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    go.transform.Translate(body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0);
                }
            }
            for (int i = 0; i < boxes.Count; i++)
            {
                if (boxes[i].GetComponent<Rigidbody2D>() == null)
                {
                    continue;
                }
                for (int j = 0; j < boxes.Count; j++)
                {
                    GameObject a = boxes[i], b = boxes[j];
                    if (j == i || (j < i && b.GetComponent<Rigidbody2D>() != null))
                    {
                        continue;
                    }
                    if (!Overlap(a, b) || destroying.Contains(a) || destroying.Contains(b))
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        Collide(a, b);
                        Collide(b, a);
                    }
                }
            }
        }

        // A box is its position ± size × localScale / 2.
        static bool Overlap(GameObject a, GameObject b)
        {
            Transform ta = a.transform, tb = b.transform;
            Vector2 sa = a.GetComponent<BoxCollider2D>().size, sb = b.GetComponent<BoxCollider2D>().size;
            return Math.Abs(ta.position.x - tb.position.x) * 2 < Math.Abs(sa.x * ta.localScale.x) + Math.Abs(sb.x * tb.localScale.x)
                && Math.Abs(ta.position.y - tb.position.y) * 2 < Math.Abs(sa.y * ta.localScale.y) + Math.Abs(sb.y * tb.localScale.y);
        }

        static void Collide(GameObject go, GameObject other)
        {
            foreach (var script in Scripts(go))
            {
                Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other });
            }
        }

        static MonoBehaviour[] Scripts(GameObject go) => go.components.OfType<MonoBehaviour>().ToArray();

        // Calls the message by name, private or not, when the script has it.
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build settings: each scene's index, name and the code that builds it, given by the host.
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();

        public static string activeSceneName { get; internal set; }

        public static void AddScene(int index, string name, Action build) => scenes[index] = (name, build);

        // The load happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => PlayerLoop.sceneToLoad = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(scenes.First(s => s.Value.name == sceneName).Key);
    }
}
