using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds the level saved by ScenarioGame.SetGameOver for the retry panel.
/// </summary>
public class RetryScreen : MonoBehaviour {

    int currentLevel;
    bool refresh;

    // Use this for initialization
    void Start()
    {
        refresh = false;

        currentLevel = PlayerPrefs.GetInt("BestLevelForLastSession");

    }

    // Update is called once per frame
    void Update()
    {

    }
}
