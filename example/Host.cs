// The host's part of the engine: starts the stand-in engine with the two scenes, runs frames, feeds
// typed input and prints a plain text screen in place of the renderer.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Works only on the engine's static state, so one game runs per process at a time.
/// </summary>
public static class Host
{
    public static void Start(int width, int height, string prefsFile)
    {
        // Reset clears objects, pending destroys, any queued load, the time scale, played sounds
        // and the quit flag, so calling Start again begins a new game; AddScene below then
        // overwrites the registered scenes.
        PlayerLoop.Reset();
        // Written out in full because inside Host the name Screen means the Screen method below.
        UnityEngine.Screen.width = width;
        UnityEngine.Screen.height = height;
        PlayerPrefs.Open(prefsFile);
        SceneManager.AddScene(0, "menu", Scenes.Menu);
        SceneManager.AddScene(1, "game", Scenes.Game);
        // LoadScene only queues index 0; Frame loads it at the end of an empty frame and then runs
        // the menu's first frame, so Start returns with the menu started.
        SceneManager.LoadScene(0);
        Frame();
    }

    public static void Command(string line)
    {
        // The split makes at most three parts, so in "type NAME TEXT" the text keeps its spaces;
        // an empty line gives no words and falls to case null.
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "tap":
                // Exactly one frame's Update sees the tap, and it is cleared before the next
                // command.
                Input.touchCount = 1;
                Input.anyKey = true;
                Frame();
                Input.touchCount = 0;
                Input.anyKey = false;
                break;
            case "wait":
                // A missing count means one frame, and zero or less runs none; a count that is not
                // a number makes int.Parse throw.
                int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
                for (int i = 0; i < frames; i++) Frame();
                break;
            case "click":
                var button = Active<Button>(words.ElementAtOrDefault(1));
                if (button) button.onClick();
                // The frame runs even when no button was found.
                Frame();
                break;
            case "type":
                var field = Active<InputField>(words.ElementAtOrDefault(1));
                // Typing sets the text without running a frame.
                if (field) field.text = words.ElementAtOrDefault(2) ?? "";
                break;
            // Both do nothing here, because the caller prints the screen after every command.
            case "show":
            case null:
                break;
            default:
                Console.WriteLine("commands: tap, wait N, click NAME, type NAME TEXT, show");
                break;
        }
    }

    // A frame; when it loads a scene, the new scene's first frame too, so that it has started.
    static void Frame()
    {
        if (PlayerLoop.RunFrame()) PlayerLoop.RunFrame();
    }

    // Buttons and input fields take input only while an EventSystem is active.
    static T Active<T>(string name) where T : Component
    {
        var found = Object.FindObjectOfType<EventSystem>() ? GameObject.Find(name)?.GetComponent<T>() : null;
        if (!found) Console.WriteLine($"no active {typeof(T).Name} {name}");
        return found;
    }

    /// <summary>
    /// Builds the text view from active objects only, in the order they were made: the scene name,
    /// each Text label, the visible images, buttons and input fields, and then the game state when
    /// a bird exists.
    /// </summary>
    public static string Screen()
    {
        var s = new StringBuilder($"== {SceneManager.activeSceneName} ==\n");
        var objects = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();
        foreach (var text in Object.FindObjectsOfType<Text>()) s.AppendLine($"{text.gameObject.name}: {text.text}");
        // ManageBackground also carries an Image, but it is reported on its own background line
        // instead.
        var shown = objects.Where(o => o.name != "ManageBackground" && (o.GetComponent<Image>() || o.GetComponent<Button>() || o.GetComponent<InputField>()));
        s.AppendLine("shown: " + string.Join(", ", shown.Select(o => o.GetComponent<InputField>() is { } f && f ? $"{o.name} [{f.text}]" : o.name)));
        var background = GameObject.Find("ManageBackground")?.GetComponent<Image>();
        if (background) s.AppendLine($"background: {background.sprite?.name}");
        var bird = Object.FindObjectOfType<birdMove>();
        if (bird) s.AppendLine($"bird: x {bird.transform.position.x:0} y {bird.transform.position.y:0}, flying {(bird.isDirectionRight ? "right" : "left")}");
        // Sweets in one column share an x, so grouping by x gives column heights; three sweets at
        // x -240 print as "-240:3".
        var columns = Object.FindObjectsOfType<candy>().GroupBy(c => c.transform.position.x).OrderBy(g => g.Key).ToList();
        if (bird) s.AppendLine($"sweets: {columns.Sum(g => g.Count())} left; columns x:height " + string.Join(" ", columns.Select(g => $"{g.Key:0}:{g.Count()}")));
        foreach (var feather in Object.FindObjectsOfType<plume>()) s.AppendLine($"feather: x {feather.transform.position.x:0} y {feather.transform.position.y:0}");
        var music = GameObject.Find("UI_scene1")?.GetComponent<AudioSource>();
        if (music) s.AppendLine($"music: {(music.isPlaying ? "playing" : "stopped")}, pitch {music.pitch:0.00}");
        // GroupBy keeps the order of each name's first play, and a name played twice shows as
        // "name x2".
        s.AppendLine("sounds: " + string.Join(", ", AudioSource.played.GroupBy(n => n).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
        // Clearing makes each screen report only the sounds played since the previous call,
        // including calls made by tests.
        AudioSource.played.Clear();
        return s.ToString();
    }
}
