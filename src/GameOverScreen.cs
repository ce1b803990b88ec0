/*
 * Shows the game over screen, where the player can record the level they reached in a top-five
 * highscore table kept in PlayerPrefs. Each slot uses two keys: an int "highscoreNvalue" for
 * ranking and a string "HighscoreNameNString" for the display text, with slot 1 the highest. Start
 * reads the last session's level, shows name entry only if that level beats a stored value, then
 * draws the table. The setHighScore button handler shifts lower entries down and writes the new
 * entry. It then sets refresh, so Update redraws the table on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour {

    /// <summary>
    /// Level reached in the last session, read from the key that ScenarioGame.SetGameOver writes.
    /// </summary>
    int currentLevel;
    /// <summary>
    /// Set by setHighScore and cleared before the redraw, so each submission redraws the table
    /// once.
    /// </summary>
    bool refresh;    

    // Use this for initialization
    void Start () {

        
        refresh = false;
        // GetInt gives 0 for a missing key, so with no stored level nothing qualifies: every slot
        // also defaults to 0, and the comparisons are strict.
        currentLevel = PlayerPrefs.GetInt("BestLevelForLastSession");

        // The canvas is shown in both branches so the table is always visible; only the name input
        // and its button depend on the result.
        if (CheckIfHighscore())
        {
            GameObject.Find("HighscoreName").SetActive(true);
            GameObject.Find("HighscoreButton").SetActive(true);
            GameObject.Find("HighscoreCanvas").SetActive(true);
        }
        else
        {
            GameObject.Find("HighscoreName").SetActive(false);
            GameObject.Find("HighscoreButton").SetActive(false);
            GameObject.Find("HighscoreCanvas").SetActive(true);
        }        

        displayScore();


    }

    // Update is called once per frame
    void Update () {
        if (refresh)
        {
            refresh = false;
            displayScore();
        }
    }

    /// <summary>
    /// Copies each stored entry string into its label. GetString gives an empty string for a
    /// missing key, and an empty entry leaves the label's current text unchanged.
    /// </summary>
    void displayScore()
    {
        // highscore 1
        string value = PlayerPrefs.GetString("HighscoreName1String");
        if (value != string.Empty)
        {
            GameObject.Find("DisplayHighscore1").GetComponent<Text>().text = value;
        }

        // highscore 2
        value = PlayerPrefs.GetString("HighscoreName2String");
        if (value != string.Empty)
        {
            GameObject.Find("DisplayHighscore2").GetComponent<Text>().text = value;
        }

        // highscore 3
        value = PlayerPrefs.GetString("HighscoreName3String");
        if (value != string.Empty)
        {
            GameObject.Find("DisplayHighscore3").GetComponent<Text>().text = value;
        }

        // highscore 4
        value = PlayerPrefs.GetString("HighscoreName4String");
        if (value != string.Empty)
        {
            GameObject.Find("DisplayHighscore4").GetComponent<Text>().text = value;
        }
        
        // highscore 5
        value = PlayerPrefs.GetString("HighscoreName5String");
        if (value != string.Empty)
        {
            GameObject.Find("DisplayHighscore5").GetComponent<Text>().text = value;
        }
    }

    public void setHighScore()
    {
        
        // Entry text is the typed name, " - " and the level; for example, name "AB" at level 7
        // gives "AB - 7".
        string highscoreName = GameObject.Find("HighscoreName").GetComponent<InputField>().text;
        currentLevel = PlayerPrefs.GetInt("BestLevelForLastSession");
        string entry = highscoreName + " - " + currentLevel;

        // Must run before the writes below, because it frees the target slot by shifting the lower
        // slots down; it returns an empty string when no slot is beaten.
        string valueKey = FindHighscorePositionAndSwitch();
        string nameKey = string.Empty;

        // With no qualifying slot, nothing is written, but the redraw and hiding below still
        // happen.
        if (valueKey != string.Empty)
        {
            if (valueKey == "highscore1value")
            {
                nameKey = "HighscoreName1String";
            }

            if (valueKey == "highscore2value")
            {
                nameKey = "HighscoreName2String";
            }            

            if (valueKey == "highscore3value")
            {
                nameKey = "HighscoreName3String";
            }

            if (valueKey == "highscore4value")
            {
                nameKey = "HighscoreName4String";
            }

            if (valueKey == "highscore5value")
            {
                nameKey = "HighscoreName5String";
            }

            // Fills the freed slot with both the ranking value and the matching display string.
            PlayerPrefs.SetInt(valueKey, currentLevel);
            PlayerPrefs.SetString(nameKey, entry);
        }

        refresh = true;
                
        // Hiding the input and button stops the same entry from being submitted twice.
        GameObject.Find("HighscoreName").SetActive(false);
        GameObject.Find("HighscoreButton").SetActive(false);
    }

    /// <summary>
    /// Returns true when the level is strictly greater than any of the five values, which amounts
    /// to beating the lowest one; a tie, such as 5 against a slot-5 value of 5, returns false.
    /// </summary>
    bool CheckIfHighscore()
    {
        bool res = false;
                
        // recup highscore en cours
        int highscoreValue1 = PlayerPrefs.GetInt("highscore1value");
        int highscoreValue2 = PlayerPrefs.GetInt("highscore2value");
        int highscoreValue3 = PlayerPrefs.GetInt("highscore3value");
        int highscoreValue4 = PlayerPrefs.GetInt("highscore4value");
        int highscoreValue5 = PlayerPrefs.GetInt("highscore5value");

        if (currentLevel > highscoreValue1)
        {
            res = true;
        }

        if (currentLevel > highscoreValue2)
        {
            res = true;
        }

        if (currentLevel > highscoreValue3)
        {
            res = true;
        }

        if (currentLevel > highscoreValue4)
        {
            res = true;
        }

        if (currentLevel > highscoreValue5)
        {
            res = true;
        }

        return res;
    }

    /// <summary>
    /// Finds the first slot, from 1 down, whose value the level exceeds, and moves every entry
    /// below it down one place, dropping slot 5. Example: values 10, 8, 6, 4, 2 and level 7 give
    /// slot 3; slot 5 gets 4, slot 4 gets 6, and "highscore3value" is returned so the caller can
    /// overwrite slot 3.
    /// </summary>
    string FindHighscorePositionAndSwitch()
    {
        string pos = string.Empty;

        // recup highscore en cours
        int highscoreValue1 = PlayerPrefs.GetInt("highscore1value");
        int highscoreValue2 = PlayerPrefs.GetInt("highscore2value");
        int highscoreValue3 = PlayerPrefs.GetInt("highscore3value");
        int highscoreValue4 = PlayerPrefs.GetInt("highscore4value");
        int highscoreValue5 = PlayerPrefs.GetInt("highscore5value");

        // caclul pour trouver la position
        if (currentLevel > highscoreValue1)
        {
            pos = "highscore1value";

            // switch highscore5
            PlayerPrefs.SetInt("highscore5value", highscoreValue4);
            // Names are read from PlayerPrefs at copy time, so copying from slot 5 upward reads
            // each name before it is replaced; values come from the locals read above.
            PlayerPrefs.SetString("HighscoreName5String", PlayerPrefs.GetString("HighscoreName4String"));
            
            // switch highscore4
            PlayerPrefs.SetInt("highscore4value", highscoreValue3);
            PlayerPrefs.SetString("HighscoreName4String", PlayerPrefs.GetString("HighscoreName3String"));
            
            // switch highscore3
            PlayerPrefs.SetInt("highscore3value", highscoreValue2);
            PlayerPrefs.SetString("HighscoreName3String", PlayerPrefs.GetString("HighscoreName2String"));
            
            // switch highscore2
            PlayerPrefs.SetInt("highscore2value", highscoreValue1);
            PlayerPrefs.SetString("HighscoreName2String", PlayerPrefs.GetString("HighscoreName1String"));
        }

        else if(currentLevel > highscoreValue2)
        {
            pos = "highscore2value";

            // switch highscore5
            PlayerPrefs.SetInt("highscore5value", highscoreValue4);
            PlayerPrefs.SetString("HighscoreName5String", PlayerPrefs.GetString("HighscoreName4String"));

            // switch highscore4
            PlayerPrefs.SetInt("highscore4value", highscoreValue3);
            PlayerPrefs.SetString("HighscoreName4String", PlayerPrefs.GetString("HighscoreName3String"));

            // switch highscore3
            PlayerPrefs.SetInt("highscore3value", highscoreValue2);
            PlayerPrefs.SetString("HighscoreName3String", PlayerPrefs.GetString("HighscoreName2String"));
        }

        else if (currentLevel > highscoreValue3)
        {
            pos = "highscore3value";

            // switch highscore5
            PlayerPrefs.SetInt("highscore5value", highscoreValue4);
            PlayerPrefs.SetString("HighscoreName5String", PlayerPrefs.GetString("HighscoreName4String"));

            // switch highscore4
            PlayerPrefs.SetInt("highscore4value", highscoreValue3);
            PlayerPrefs.SetString("HighscoreName4String", PlayerPrefs.GetString("HighscoreName3String"));
        }

        else if (currentLevel > highscoreValue4)
        {
            pos = "highscore4value";

            // switch highscore5
            PlayerPrefs.SetInt("highscore5value", highscoreValue4);
            PlayerPrefs.SetString("HighscoreName5String", PlayerPrefs.GetString("HighscoreName4String"));
        }

        else if (currentLevel > highscoreValue5)
        {
            // Slot 5 needs no shifting, because its old entry is simply overwritten.
            pos = "highscore5value";
        }

        return pos;
    }
}
