// Each test starts the game as the example does (a fresh engine, empty PlayerPrefs, the menu loaded),
// then plays it with the host's typed commands and reads the scene.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine state is static, so the assembly attribute runs tests one at a time, and the new
/// instance xUnit makes for each test restarts the engine in the constructor.
/// </summary>
public class GameTests
{
    /// <summary>
    /// With no prefs file, each test starts from empty in-memory PlayerPrefs and with the menu
    /// started.
    /// </summary>
    public GameTests() => Host.Start(1080, 1920, null);

    static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Command(command);
    }

    /// <summary>
    /// True only for an object that exists and is active along with all its parents.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);
    static ScenarioGame Scenario => Object.FindObjectOfType<ScenarioGame>();
    static birdMove Bird => Object.FindObjectOfType<birdMove>();
    static candy[] Sweets => Object.FindObjectsOfType<candy>();

    static void Play(int level, int life = 0)
    {
        // The level and life are stored before the click, so they are in place when the game's
        // scripts start in the frames that the click runs.
        PlayerPrefs.SetInt("currentLevel", level);
        PlayerPrefs.SetInt("additionalLife", life);
        Do("click Play");
    }

    // Holds the bird still at x, drops a feather and lets it fall out of view.
    static string DropAt(float x)
    {
        Bird.speed = 0;
        Bird.transform.position = new Vector3(x, Bird.yPosition, 0);
        // The tap drops one feather; 120 frames are 2 s, or 1200 units of fall at 600 a second,
        // which carries it past the field at y -550 and out of view.
        Do("tap", "wait 120");
        // The screen lists every sound played since the last Screen call, which here means since
        // the game started.
        return Host.Screen();
    }

    // Puts the bird on a sweet, then runs the frames of the crash and of the panel it shows.
    static void Crash()
    {
        // This is the first sweet in creation order, so the field must still hold at least one.
        var sweet = Sweets[0].transform.position;
        Bird.yPosition = sweet.y;
        Bird.transform.position = sweet;
        Do("wait 3");
    }

    static void AssertNextGameMoves()
    {
        Do("click Play");
        float x = Bird.transform.position.x;
        Do("wait 5");
        // Time.timeScale survives scene loads, so a game left from a pause at time scale 0 would
        // freeze the next one; movement over five frames shows that it does not.
        Assert.NotEqual(x, Bird.transform.position.x);
    }

    [Fact]
    public void Menu_ShowsStoredTable_PlayOpensTheGame_QuitEnds()
    {
        PlayerPrefs.SetString("HighscoreName1String", "Ann - 4");
        // The menu is reloaded so that its table is read after the name is stored; the one frame
        // of wait loads it and starts it.
        SceneManager.LoadScene(0);
        Do("wait");
        Assert.Contains("DisplayHighscore1p: Ann - 4", Host.Screen());
        // Quit only sets Application.hasQuit, which only the console loop reads, so the test can
        // go on to Play.
        Do("click Quit");
        Assert.True(Application.hasQuit);
        Do("click Play");
        Assert.Equal("game", SceneManager.activeSceneName);
    }

    [Fact]
    public void LevelSetup_FromSavedLevelAndLife()
    {
        Play(5, life: 1);
        var screen = Host.Screen();
        Assert.Contains("LevelText: LEVEL: 5", screen);
        Assert.Contains("background: background5", screen);
        Assert.Contains("pitch 1.20", screen);
        Assert.True(Shown("life"));
    }

    [Fact]
    public void Background_AboveLevel7_IsTheLevelOver7()
    {
        Play(14);
        // Level 14 shows background2, since 14 over 7 is 2.
        Assert.Contains("background: background2", Host.Screen());
    }

    [Fact]
    public void SweetField_ColumnsHeightsByLevel_EveryoneCounted()
    {
        Play(1);
        var columns = Sweets.GroupBy(s => s.transform.position.x).OrderBy(g => g.Key).ToList();
        // The field has 13 columns from -240 to 240, in steps of 40.
        Assert.Equal(Enumerable.Range(1, 13).Select(i => -280f + 40 * i), columns.Select(g => g.Key));
        Assert.All(columns, g => Assert.InRange(g.Count(), 1, 10));
        // The counter must start at the number of sweets actually made.
        Assert.Equal(Sweets.Length, Scenario.nbCandy);
    }

    [Theory]
    [InlineData(1080, 1800, -280, 47, 13, 7f)]
    [InlineData(1080, 1500, -240, 40, 13, 6f)]
    [InlineData(1080, 1200, -327, 47, 15, 6.5f)]
    public void SweetField_ByScreenRatio(int width, int height, float firstX, float spacing, int columns, float scale)
    {
        // The engine restarts with this screen size, replacing the 1080x1920 start from the
        // constructor.
        Host.Start(width, height, null);
        Do("click Play");
        var xs = Sweets.Select(s => s.transform.position.x).Distinct().OrderBy(x => x);
        // At 1080x1200, for example, there are 15 columns from -327 to -327 + 47 × 14 = 331.
        Assert.Equal(Enumerable.Range(0, columns).Select(i => firstX + spacing * i), xs);
        Assert.All(Sweets, s => Assert.Equal(scale, s.transform.localScale.x));
    }

    [Fact]
    public void Bird_FliesAtLevelSpeed_TurnsAndDropsAtTheEdge_ClearingLogos()
    {
        Play(2);
        float x = Bird.transform.position.x;
        Do("wait 60");
        // 60 frames make one second, so at level 2 the bird flies 120 units a second.
        Assert.Equal(x + 120, Bird.transform.position.x, 1);
        Scenario.setFailedVisible(true);
        // 300 frames are 5 s, long enough to reach the right edge, turn, drop to 430 and clear the
        // failed logo shown above.
        Do("wait 300");
        Assert.False(Bird.isDirectionRight);
        Assert.Equal(430, Bird.transform.position.y);
        Assert.False(Shown("failed"));
        // A long frame carries the bird past the edge by more than a step: it still drops once.
        Bird.isDirectionRight = true;
        Bird.transform.position = new Vector3(449, 430, 0);
        // At time scale 5 a frame lasts 5/60 s, which moves the bird 10 units instead of 2.
        Time.timeScale = 5;
        Do("wait 1");
        Time.timeScale = 1;
        Do("wait 5");
        // One drop is 50 units, from 430 down to 380.
        Assert.Equal(380, Bird.transform.position.y);
    }

    [Fact]
    public void Tap_DropsOneFeatherAPass_HidesWeaponTillTheEdge()
    {
        Play(1);
        Do("tap");
        Assert.Contains("soundPlume", Host.Screen());
        Assert.False(Shown("weapon"));
        // A second tap in the same pass makes no new feather.
        Do("tap");
        Assert.Single(Object.FindObjectsOfType<plume>());
        // 450 frames are 7.5 s, long enough for the bird to reach an edge and for the first
        // feather to leave the scene, which the single feather after the next tap requires.
        Do("wait 450");
        Assert.True(Shown("weapon"));
        Do("tap");
        Assert.Single(Object.FindObjectsOfType<plume>());
    }

    [Fact]
    public void Feather_ClearsEachSweetItTouches()
    {
        Play(1);
        // These are the sweets outside column -240; after the drop exactly these remain, so the
        // whole column went and the counter kept up.
        int left = Sweets.Count(s => s.transform.position.x != -240);
        var screen = DropAt(-240);
        Assert.Equal(left, Sweets.Length);
        Assert.Equal(left, Scenario.nbCandy);
        Assert.Contains("soundCandy", screen);
        Assert.False(Shown("failed"));
    }

    [Theory]
    [InlineData(400, 0, "failed", "soundFailed")]
    [InlineData(-220, 0, "doubleAndLife", "soundDouble")]
    [InlineData(-220, 1, "double", "soundDouble")]
    public void Feather_MissOrTwoColumns(float x, int life, string logo, string sound)
    {
        Play(1, life);
        // 400 lies right of the last column at 240, and -220 lies halfway between columns -240 and
        // -200, so that feather takes two columns.
        var screen = DropAt(x);
        Assert.True(Shown(logo));
        Assert.Contains(sound, screen);
        Assert.Equal(logo != "failed", Shown("life"));
        // A miss leaves no spare life, while two columns give one or keep the one already held.
        Assert.Equal(logo != "failed" ? 1 : 0, PlayerPrefs.GetInt("additionalLife"));
    }

    [Fact]
    public void Win_LastSweetShowsWinAndStopsTime_NextLoadsTheNextLevel()
    {
        Play(3);
        // Destroy only queues these sweets, and they stay until the end of the tap's frame in
        // DropAt, so the count below filters by x instead of relying on them being gone.
        foreach (var sweet in Sweets.Where(s => s.transform.position.x != -240)) Object.Destroy(sweet.gameObject);
        // Setting the counter to that column's height makes its last sweet the last one of the
        // level.
        Scenario.nbCandy = Sweets.Count(s => s.transform.position.x == -240);
        DropAt(-240);
        Assert.True(Shown("WinPanel"));
        Assert.Equal(0, Time.timeScale);
        Do("click Next");
        Assert.Contains("LevelText: LEVEL: 4", Host.Screen());
        // Time stops on the win, and because the time scale survives the load, Next has to bring
        // it back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DecrementCandy_AtZero_StaysZeroAndShowsWin()
    {
        Play(1);
        Scenario.nbCandy = 0;
        Scenario.DecrementCandy();
        Assert.Equal(0, Scenario.nbCandy);
        Assert.True(Shown("WinPanel"));
    }

    [Fact]
    public void Crash_WithSpareLifeRetriesWithoutIt_ThenEndsTheGame()
    {
        Play(2, life: 1);
        Crash();
        Assert.Contains("soundCrash", Host.Screen());
        Assert.True(Shown("RetryPanel"));
        // The retry reloads level 2 and uses up the spare life, so the second crash ends the game.
        Do("click Retry");
        Assert.Contains("LevelText: LEVEL: 2", Host.Screen());
        Assert.False(Shown("life"));
        Crash();
        Assert.True(Shown("GameOverPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("additionalLife"));
    }

    [Fact]
    public void HighScores_EnteredAtGameOver_InTheMenu_AfterARestart()
    {
        // A random temporary file lets PlayerPrefs outlast the restart below.
        var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Host.Start(1080, 1920, file);
        Play(3);
        Crash();
        Do("type HighscoreName Bo", "click HighscoreButton");
        Assert.Contains("DisplayHighscore1: Bo - 3", Host.Screen());
        Assert.False(Shown("HighscoreName"));
        Host.Start(1080, 1920, file);
        // The second start has already read the prefs back before building the menu, and the store
        // stays in memory, so the file can go now.
        File.Delete(file);
        Assert.Contains("DisplayHighscore1p: Bo - 3", Host.Screen());
    }

    [Theory]
    [InlineData(10, "Cy - 10,A - 9,B - 7,C - 5,D - 3")]
    [InlineData(6, "A - 9,B - 7,Cy - 6,C - 5,D - 3")]
    [InlineData(2, "A - 9,B - 7,C - 5,D - 3,Cy - 2")]
    [InlineData(1, "A - 9,B - 7,C - 5,D - 3,E - 1")]
    public void HighScores_InsertAndShift(int level, string table)
    {
        var names = new[] { "A - 9", "B - 7", "C - 5", "D - 3", "E - 1" };
        for (int i = 1; i <= 5; i++)
        {
            // Rows 1 to 5 score 9, 7, 5, 3 and 1, and each name reads "NAME - score".
            PlayerPrefs.SetInt($"highscore{i}value", 11 - 2 * i);
            PlayerPrefs.SetString($"HighscoreName{i}String", names[i - 1]);
        }
        // Level 10 goes on top, 6 between 7 and 5, and 2 goes last and pushes E out; 1 only ties
        // the last row, so no entry is offered.
        Play(level);
        Crash();
        Assert.Equal(table.Contains("Cy"), Shown("HighscoreName"));
        // When the field is hidden, Host prints that no active field or button exists, and both
        // commands change nothing.
        Do("type HighscoreName Cy", "click HighscoreButton");
        Assert.Equal(table, string.Join(",", Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetString($"HighscoreName{i}String"))));
    }

    [Fact]
    public void Pause_StopsTimeAndMusic_ResumeUndoesIt()
    {
        Play(1);
        Do("click Pause");
        float x = Bird.transform.position.x;
        Assert.Contains("music: stopped", Host.Screen());
        Assert.True(Shown("PausePanel") && Shown("BackgroundPausePanel"));
        // At time scale 0 deltaTime is 0, so ten frames leave the bird where it was.
        Do("wait 10");
        Assert.Equal(x, Bird.transform.position.x);
        Do("click Resume");
        Assert.Contains("music: playing", Host.Screen());
        Assert.False(Shown("PausePanel"));
        // The click's frame runs at the restored time scale, so the bird has moved.
        Assert.NotEqual(x, Bird.transform.position.x);
    }

    [Fact]
    public void BackToMenu_FromPauseAndGameOver_TheNextGameMoves()
    {
        Play(1);
        // This finds the pause panel's Menu button, the only one shown.
        Do("click Pause", "click Menu");
        Assert.Equal("menu", SceneManager.activeSceneName);
        AssertNextGameMoves();
        Crash();
        // This time the click finds the Menu button under the game-over panel.
        Do("click Menu");
        Assert.Equal("menu", SceneManager.activeSceneName);
        AssertNextGameMoves();
    }

    [Fact]
    public void SceneLoads_TheKeptCheckerGivesTheGameItsEventSystem()
    {
        Do("click Play");
        Assert.True(Shown("Keeper"));
        Assert.True(Object.FindObjectOfType<EventSystem>());
        // Pause can be clicked in the game scene only because Host finds an active EventSystem
        // there.
        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
    }
}
