/*
 * Fills the five high-score text labels from saved player preferences once, when the panel starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePanel : MonoBehaviour
{
    private int currentLevel;

    // Use this for initialization
    void Start()
    {
        currentLevel = PlayerPrefs.GetInt("BestLevelForLastSession");
        displayScore();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each rank N from 1 to 5 reads the key HighscoreNameNString and writes it to the scene object
    /// DisplayHighscoreNp, which GameObject.Find looks up by exact name, so the scene object names
    /// must match these strings.
    /// </summary>
    private void displayScore(){
        string value = PlayerPrefs.GetString("HighscoreName1String");
        // PlayerPrefs.GetString gives an empty string for a key that was never saved, so an
        // unsaved rank leaves the label's existing text in place.
        if(value != string.Empty){
            GameObject.Find("DisplayHighscore1p").GetComponent<Text>().text = value ;
        }

        value = PlayerPrefs.GetString("HighscoreName2String");
        if(value != string.Empty){
            GameObject.Find("DisplayHighscore2p").GetComponent<Text>().text = value ;
        }



        value = PlayerPrefs.GetString("HighscoreName3String");
        if(value != string.Empty){
            GameObject.Find("DisplayHighscore3p").GetComponent<Text>().text = value ;
        }


        value = PlayerPrefs.GetString("HighscoreName4String");
        if(value != string.Empty){
            GameObject.Find("DisplayHighscore4p").GetComponent<Text>().text = value ;
        }

        value = PlayerPrefs.GetString("HighscoreName5String");
        if(value != string.Empty){
            GameObject.Find("DisplayHighscore5p").GetComponent<Text>().text = value ;
        }
    }
}
