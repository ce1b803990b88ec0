/*
 * Holds per-level game state: level number, extra-life icon, candy count and the result panels.
 * Start restores the saved level and extra life from PlayerPrefs, then updates the level label,
 * background and music pitch. Candies count up as LesCandy spawns them and down through
 * DecrementCandy; reaching zero shows the win panel and pauses time. PlayerPrefs keys
 * "currentLevel" and "additionalLife" carry state across reloads of scene index 1, which happen on
 * NextLevel and SetTryAgain.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScenarioGame : MonoBehaviour {

    background manageBackground;

    /// <summary>
    /// Stays 0 on a fresh start with no saved level; IncrementLevel and InitLevel persist every
    /// change.
    /// </summary>
    public int currentLevel;
    Text levelText;

    GameObject plume;
    GameObject vie;
    GameObject logoDouble;
    GameObject logoDoubleAndLife;
    GameObject logoFailed;

    ManageSound manageSound;

    /// <summary>
    /// Replaced only by a nonzero saved value, so an inspector value survives a saved 0.
    /// </summary>
    public int currentNbLife;
    /// <summary>
    /// Remaining candies: LesCandy raises it once per spawn and DecrementCandy lowers it.
    /// </summary>
    public int nbCandy;
    
    // Panels.
    public GameObject gameOverPanel;
    public GameObject retryPanel;
    public GameObject backgroundGameOverPanel;
    public GameObject winPanel;
    public GameObject backgroundWinPanel;

    // Use this for initialization
    void Start () {

        // Update level.
        currentLevel = 0;     
        nbCandy = 0;
        // Drawn once here and again after the saved level is restored below.
        setLevelText(currentLevel);

        this.plume = GameObject.Find("weapon"); 
        vie = GameObject.Find("life");
        logoFailed = GameObject.Find("failed");
        setFailedVisible(false);
        logoDouble = GameObject.Find("double");
        setDoubleVisible(false);
        logoDoubleAndLife = GameObject.Find("doubleAndLife");
        setDoubleAndLifeVisible(false);
        manageSound = GameObject.Find("Sound").GetComponent<ManageSound>();

        gameOverPanel.SetActive(false);
        retryPanel.SetActive(false);
        backgroundGameOverPanel.SetActive(false);

        winPanel.SetActive(false);
        backgroundWinPanel.SetActive(false);

        // Recuperation level sauvegarde.
        int savedLevel = PlayerPrefs.GetInt("currentLevel");
        // GetInt returns 0 for a missing key, so 0 is treated as nothing saved.
        if (savedLevel != 0)
        {
            currentLevel = savedLevel;
        }

        // Recuperation nb vies sauvegarde.
        int savedLife = PlayerPrefs.GetInt("additionalLife");
        if (savedLife != 0)
        {
            currentNbLife = savedLife;
        }

        // Update nb vies et affichage.
        if (currentNbLife == 0)
        {
            // The life icon's active state is the extra-life flag that setDoubleVisible and
            // SetGameOver test.
            vie.SetActive(false);
        }
        else
        {
            vie.SetActive(true);
        }

        // MaJ level text suite sauvegarde level.
        setLevelText(currentLevel);

        // MaJ background suite sauvegarde level.
        setLevelBackground(currentLevel);

        // MaJ level music suite sauvegarde level.
        SetSoundLevel();
    }

    // Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// Persisting the level lets Start of the reloaded scene restore it.
    /// </summary>
    public void IncrementLevel()
    {
        currentLevel++;
        PlayerPrefs.SetInt("currentLevel", currentLevel);
    }

    /// <summary>
    /// Resets to level 1 with one extra life, both written to PlayerPrefs.
    /// </summary>
    public void InitLevel()
    {        
        currentLevel = 1;
        PlayerPrefs.SetInt("currentLevel", currentLevel);

        // On redonne une vie.
        currentNbLife = 1;
        PlayerPrefs.SetInt("additionalLife", currentNbLife);
    }

    void setLevelText(int level)
    {
        levelText = GameObject.Find("LevelText").GetComponent<Text>();
        levelText.text = "LEVEL: " + level;
    }

    /// <summary>
    /// Levels up to 7 map directly; above 7, integer division applies. For example, levels 8 to 13
    /// give 1, level 14 gives 2 and level 21 gives 3.
    /// </summary>
    void setLevelBackground(int level)
    {
        manageBackground = GameObject.Find("ManageBackground").GetComponent<background>();

        int selectedBackground = 0;
        
        if (level > 7)
        {
            selectedBackground = level / 7;
        }
        else
        {
            selectedBackground = level;
        }

        manageBackground.setBackground(selectedBackground);
    }

    public void IncrementCandy()
    {
        nbCandy++;
    }

    /// <summary>
    /// The count never goes below 0, but SetWin runs on every call that leaves it at 0, including
    /// repeat calls.
    /// </summary>
    public void DecrementCandy()
    {
        if (nbCandy > 0)
        {
            nbCandy--;
        }

        if (nbCandy <= 0)
        {
            SetWin();            
        }
    }

    public void initInfosVisible(bool visible)
    {
        setFailedVisible(visible);
        setDoubleVisible(visible);
        setDoubleAndLifeVisible(visible);
    }

    public void setPlumeVisible(bool visible)
    {        
        this.plume.SetActive(visible);
    }

    /// <summary>
    /// Only showing the icon stores a life; hiding it leaves the key unchanged, so SetTryAgain
    /// clears the key itself.
    /// </summary>
    public void setVieVisible(bool visible)
    {
        if (visible)
        {
            PlayerPrefs.SetInt("additionalLife", 1);
        }
        vie.SetActive(visible);
    }

    public void setFailedVisible(bool visible)
    {
        logoFailed.SetActive(visible);
        
        if (visible)
        {
            manageSound.activeEffectFailed();
        }
    }

    /// <summary>
    /// With the life icon showing, this shows the plain double logo. Otherwise it falls to
    /// setDoubleAndLifeVisible, which also grants a life, so a double earns a life only when the
    /// player has none.
    /// </summary>
    public void setDoubleVisible(bool visible)
    {
        if (vie.activeSelf)
        {
            logoDouble.SetActive(visible);
            if (visible)
            {
                manageSound.activeEffectDouble();
            }
        }
        else
        {
            setDoubleAndLifeVisible(visible);
        }
    }

    public void setDoubleAndLifeVisible(bool visible)
    {
        logoDoubleAndLife.SetActive(visible);
        if (visible)
        {
            vie.SetActive(true);
            PlayerPrefs.SetInt("additionalLife", 1);
            manageSound.activeEffectDouble();
        }
    }


    // Methodes de test d'affichage des panels.
    // -----------------------------------------------------------

    // Test affichage perdu (game over).
    public void SetGameOver()
    {
        // Save best score level.
        PlayerPrefs.SetInt("BestLevelForLastSession", currentLevel);

        manageSound.activeEffectFailed();

        backgroundGameOverPanel.SetActive(true);
        // Pauses time-based play. SetTryAgain, NextLevel and ReturnApplication.Return set it back to 1.
        Time.timeScale = 0;

        // Runs after the best level is stored, because InitLevel resets currentLevel to 1. With no
        // extra life, this is a full game over; with one, the retry panel is shown instead.
        if (!vie.activeSelf)
        {
            gameOverPanel.SetActive(true);
            retryPanel.SetActive(false);
            InitLevel();
        }
        else
        {
            gameOverPanel.SetActive(false);
            retryPanel.SetActive(true);
        }
    }

    // Test affichage perdu mais non game over (try again).
    public void SetTryAgain()
    {
        retryPanel.SetActive (false);
        Time.timeScale = 1;
        // Chargement audio of new level.
        SetSoundLevel();
        // Spends the extra life by clearing the key and hiding the icon before the level is
        // reloaded.
        PlayerPrefs.SetInt("additionalLife", 0);
        setVieVisible(false);
        // Reloads the same level by build index; the saved "currentLevel" is left unchanged.
        SceneManager.LoadScene(1);
    }

    // Test affichage level suivant.
    public void SetWin()
    {
        manageSound.activeEffectDouble();
        winPanel.SetActive(true);
        backgroundWinPanel.SetActive(true);
        // The game stays paused until NextLevel sets timeScale back to 1.
        Time.timeScale = 0;
    }

    // Next level generation.
    public void NextLevel()
    {
        Time.timeScale = 1;
        // The level is saved before SetSoundLevel, which reads the saved key rather than the
        // field.
        IncrementLevel();
        // Chargement audio of new level.
        SetSoundLevel();
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Pitch is 1.0 at level 1 and rises 0.05 per level to 1.3 at level 7. It then rises 0.03 per
    /// level to 1.69 at level 20; levels above 20, and 0 or a missing key, give 1.72.
    /// </summary>
    public void SetSoundLevel()
    {
        int currentLevel = PlayerPrefs.GetInt("currentLevel");

        switch (currentLevel)
        {
            case 1:
                manageSound.setSoundSpeed(1.0f);
            break;

            case 2:
                manageSound.setSoundSpeed(1.05f);
            break;

            case 3:
                manageSound.setSoundSpeed(1.1f);
            break;

            case 4:
                manageSound.setSoundSpeed(1.15f);
            break;

            case 5:
                manageSound.setSoundSpeed(1.2f);
            break;

            case 6:
                manageSound.setSoundSpeed(1.25f);
            break;

            case 7:
                manageSound.setSoundSpeed(1.3f);
            break;

            case 8:
                manageSound.setSoundSpeed(1.33f);
            break;

            case 9:
                manageSound.setSoundSpeed(1.36f);
            break;

            case 10:
                manageSound.setSoundSpeed(1.39f);
            break;

            case 11:
                manageSound.setSoundSpeed(1.42f);
            break;

            case 12:
                manageSound.setSoundSpeed(1.45f);
            break;

            case 13:
                manageSound.setSoundSpeed(1.48f);
            break;

            case 14:
                manageSound.setSoundSpeed(1.51f);
            break;

            case 15:
                manageSound.setSoundSpeed(1.54f);
            break;

            case 16:
                manageSound.setSoundSpeed(1.57f);
            break;

            case 17:
                manageSound.setSoundSpeed(1.60f);
            break;

            case 18:
                manageSound.setSoundSpeed(1.63f);
            break;

            case 19:
                manageSound.setSoundSpeed(1.66f);
            break;

            case 20:
                manageSound.setSoundSpeed(1.69f);
            break;

            default:
                manageSound.setSoundSpeed(1.72f);
            break;
        }
    }
    
}
