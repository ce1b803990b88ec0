// The two scenes, built from the game's scripts as the engine's scene files would hold them. The
// camera's view is ±600 high around the origin; the sweet field lies below the bird's start.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// PlayerLoop starts and updates scripts in the order the Make calls create their objects, and
/// GameObject.Find returns the first active match in that same order.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each camera's orthographicSize, which is half the view's height.
    /// </summary>
    const float View = 600;

    // Scene 0, "menu".
    public static void Menu()
    {
        Make("Main Camera").AddComponent<Camera>().orthographicSize = View;
        // The game scene makes no EventSystem of its own, and Host presses buttons only while one
        // is active; SceneLoads_TheKeptCheckerGivesTheGameItsEventSystem expects Keeper to survive
        // into the game and an EventSystem to be found there.
        Make("EventSystem").AddComponent<EventSystem>();
        var keeper = Make("Keeper");
        keeper.AddComponent<DontDestroy>();
        keeper.AddComponent<EventSystemChecker>();
        var title = Make("menu").AddComponent<menu>();
        // title is captured so that the Play button calls this menu script's SetLevel with 1.
        AddButton("Play", null, () => title.SetLevel(1));
        var scores = Make("ScorePanel");
        scores.AddComponent<ScorePanel>();
        // The menu's labels end in "p" (DisplayHighscore1p to 5p), while the game-over table below
        // uses the same names without it.
        for (int i = 1; i <= 5; i++) Label("DisplayHighscore" + i + "p", scores);
        var quit = AddButton("Quit", null, null);
        // The handler comes from a component on the button's own object, which exists only once
        // the button is made, so AddButton gets null first; MenuButton does the same.
        quit.onClick = quit.gameObject.AddComponent<QuitApplication>().Quit;
    }

    // Scene 1, the game. Order matters where one Start reads what another sets.
    public static void Game()
    {
        Make("Main Camera").AddComponent<Camera>().orthographicSize = View;
        var back = Make("ManageBackground");
        back.AddComponent<Image>();
        var backgrounds = back.AddComponent<background>();
        backgrounds.background1 = Blank("background1");
        backgrounds.background2 = Blank("background2");
        backgrounds.background3 = Blank("background3");
        backgrounds.background4 = Blank("background4");
        backgrounds.background5 = Blank("background5");
        backgrounds.background6 = Blank("background6");
        backgrounds.background7 = Blank("background7");
        // It plays while the scene is built, so the music is on and UI_scene1 appears among the
        // sounds on the first screen.
        Make("UI_scene1").AddComponent<AudioSource>().Play();
        Make("Sound").AddComponent<ManageSound>();
        // Only the object names tell these sources apart, and the screen's sounds line shows those
        // names.
        foreach (var name in new[] { "soundDouble", "soundFailed", "soundCrash", "soundCandy", "soundPlume" }) Make(name).AddComponent<AudioSource>();
        Label("LevelText", null);
        foreach (var name in new[] { "weapon", "life", "failed", "double", "doubleAndLife" }) Sign(name, null);
        var scenario = Make("Scenario").AddComponent<ScenarioGame>();

        // The sweet field's origin; at 1080x1920 the tests expect columns at x -280 + 40 × i for i
        // from 1 to 13.
        var field = Make("LesCandy", -280, -550).AddComponent<LesCandy>();
        field.candyType1 = Sweet("candy1");
        field.candyType2 = Sweet("candy2");
        field.candyType3 = Sweet("candy3");
        field.candyType4 = Sweet("candy4");
        field.candyType5 = Sweet("candy5");

        var bird = Make("bird");
        bird.AddComponent<birdMove>();
        bird.AddComponent<Animator>().stateOnBool["Mort"] = "fin";
        bird.AddComponent<BoxCollider2D>().size = new Vector2(30, 30);
        // The velocity stays zero, so physics never moves the bird, but the body makes its box get
        // collision checks against the sweets, which have no body.
        bird.AddComponent<Rigidbody2D>();
        // Prefabs stay outside the scene; Instantiate copies their components field by field, so
        // each feather copy keeps the fall speed and points to the same particle prefab.
        var feather = GameObject.CreatePrefab("plume");
        feather.transform.localScale = new Vector3(7, 7, 1);
        var particle = GameObject.CreatePrefab("particle");
        particle.tag = "ParticulesPlumes";
        feather.AddComponent<plume>().ParticuleObject = particle;
        // The default 1 × 1 box times the 7 × 7 scale gives a 7-unit box.
        feather.AddComponent<BoxCollider2D>();
        // The fall is 600 units a second, which is 10 a frame at time scale 1, so 120 frames carry
        // a feather 1200 units down.
        feather.AddComponent<Rigidbody2D>().velocity = new Vector2(0, -600);
        var touch = Make("touch").AddComponent<eventTouch>();
        touch.bird = bird;
        touch.plumeObject = feather;

        var bar = Make("topBar").AddComponent<topBar>();
        bar.backgroundPausePanel = Sign("BackgroundPausePanel", null);
        bar.pausePanel = Sign("PausePanel", null);
        AddButton("Pause", null, bar.ExecutePause);
        // Resume, like the Menu button below, sits under the pause panel, so it can be found only
        // while that panel is shown.
        AddButton("Resume", bar.pausePanel, bar.UndoPause);
        // The game has two objects named Menu; when both are shown, a click finds the pause
        // panel's first because it was made first.
        MenuButton(bar.pausePanel);

        scenario.backgroundGameOverPanel = Sign("BackgroundGameOverPanel", null);
        var over = scenario.gameOverPanel = Sign("GameOverPanel", null);
        var highscores = over.AddComponent<GameOverScreen>();
        Make("HighscoreName", over).AddComponent<InputField>();
        AddButton("HighscoreButton", over, highscores.setHighScore);
        var table = Sign("HighscoreCanvas", over);
        for (int i = 1; i <= 5; i++) Label("DisplayHighscore" + i, table);
        MenuButton(over);
        var retry = scenario.retryPanel = Sign("RetryPanel", null);
        retry.AddComponent<RetryScreen>();
        AddButton("Retry", retry, scenario.SetTryAgain);
        scenario.backgroundWinPanel = Sign("BackgroundWinPanel", null);
        scenario.winPanel = Sign("WinPanel", null);
        AddButton("Next", scenario.winPanel, scenario.NextLevel);
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root, where only its own active setting counts.
        go.transform.parent = parent?.transform;
        return go;
    }

    static GameObject Make(string name, float x, float y)
    {
        var go = Make(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static Sprite Blank(string name) => new Sprite { name = name };

    // A panel or logo.
    static GameObject Sign(string name, GameObject parent)
    {
        var go = Make(name, parent);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// "---" stays until a script writes the label.
    /// </summary>
    static void Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>().text = "---";

    static Button AddButton(string name, GameObject parent, Action onClick)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static void MenuButton(GameObject panel)
    {
        var button = AddButton("Menu", panel, null);
        button.onClick = button.gameObject.AddComponent<ReturnApplication>().Return;
    }

    // A sweet prefab: its box is about the spacing over the scale, so that neighbours touch.
    static GameObject Sweet(string name)
    {
        var sweet = GameObject.CreatePrefab(name);
        sweet.AddComponent<candy>();
        // The box is scaled with the sweet; with a scale of 7 and a spacing of 47, as the tests
        // expect at 1080x1800, it is 46.9 wide and 56 high.
        sweet.AddComponent<BoxCollider2D>().size = new Vector2(6.7f, 8);
        return sweet;
    }
}
