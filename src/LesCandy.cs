/*
 * Fills the play area at start with random-height columns of randomly chosen candy prefabs, placed
 * relative to this object. Spacing, scale and column range depend on the screen's height-to-width
 * ratio, and the tallest stack depends on the saved level. Each spawned candy is counted through
 * ScenarioGame.IncrementCandy, and ScenarioGame.DecrementCandy later uses that count to detect a
 * win.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LesCandy : MonoBehaviour {   

    public GameObject candyType1;
    public GameObject candyType2;
    public GameObject candyType3;
    public GameObject candyType4;
    public GameObject candyType5;

    ScenarioGame scenarioGame;

    /// <summary>
    /// Exclusive upper bound passed to Random.Range for the stack height.
    /// </summary>
    int nbMaxHauteurCandy;

    // Use this for initialization
    void Start()
    {
        // Placeholder only; SetNbMaxHauteurCandy on the next line always replaces it.
        nbMaxHauteurCandy = 12;

        SetNbMaxHauteurCandy();

        int iWidth = Screen.width;
        int iHeight = Screen.height;

        float newScaleCandy = 7f;
        int posX = 47;
        int posY = 50;

        int obsBegin = 0;
        int obsEnd = 13;

        // Height over width; for example, a 1080x1920 portrait screen gives about 1.78.
        float tailleEcran = (float)iHeight / iWidth;

        // The ratio bands do not overlap, so exactly one branch applies; ratios from 1.5 up to 1.7
        // keep the defaults above.
        if (tailleEcran >= 1.7)
        {
            newScaleCandy = 6.3f;
            posX = 40;
            posY = 50;

            obsBegin = 1;
            obsEnd = 14;
        }

        if (tailleEcran < 1.7 && tailleEcran >= 1.6)
        {
            newScaleCandy = 7f;
            posX = 47;
            posY = 50;

            obsBegin = 0;
            obsEnd = 13;
        }

        if (tailleEcran < 1.6 && tailleEcran >= 1.5)
        {
            newScaleCandy = 7f;            
            posX = 47;
            posY = 50;

            obsBegin = 0;
            obsEnd = 13;
        }
        
        if (tailleEcran < 1.5 && tailleEcran >= 1.34)
        {
            newScaleCandy = 6f;            
            posX = 40;
            posY = 50;

            obsBegin = 1;
            obsEnd = 14;
        }

        if (tailleEcran < 1.34)
        {
            newScaleCandy = 6.5f;            
            posX = 47;
            posY = 50;

            // The widest screens get an extra column on the left: 15 columns, i from -1 to 13.
            obsBegin = -1;
            obsEnd = 14;
        }

        for (int i = obsBegin; i < obsEnd; i++)
        {
            // The int overload of Random.Range excludes its maximum, so iy runs from 2 to
            // nbMaxHauteurCandy-1. With j starting at 1, a column holds 1 to nbMaxHauteurCandy-2
            // candies, which is 1 to 10 at level 1.
            int iy = UnityEngine.Random.Range(2, nbMaxHauteurCandy);
            for (int j = 1; j < iy; j++)
            {
                // Yields 0 to 4, so one of the five cases always matches.
                int candyIndex = UnityEngine.Random.Range(0, 5);

                Vector3 position = new Vector3(transform.position.x + (i * posX), transform.position.y + j * posY, transform.position.z);
                GameObject newCandy = null;

                switch (candyIndex)
                {
                    case 0:
                        newCandy = Instantiate(candyType1, position, Quaternion.identity);
                    break;

                    case 1:
                        newCandy = Instantiate(candyType2, position, Quaternion.identity);                        
                    break;

                    case 2:
                        newCandy = Instantiate(candyType3, position, Quaternion.identity);
                    break;

                    case 3:
                        newCandy = Instantiate(candyType4, position, Quaternion.identity);
                    break;

                    case 4:
                        newCandy = Instantiate(candyType5, position, Quaternion.identity);
                    break;
                    default:
                        newCandy = Instantiate(candyType1, position, Quaternion.identity);
                        break;
                }

              // Only x and y are scaled; z stays at 1.
              newCandy.transform.localScale = new Vector3(newScaleCandy, newScaleCandy, 1);

              scenarioGame = GameObject.Find("Scenario").GetComponent<ScenarioGame>();
              // Counts one candy per spawn.
              scenarioGame.IncrementCandy();
            }
        }
    }

    // Update is called once per frame
    void Update () {
	   	
	}

    /// <summary>
    /// Caps stack height by saved level: levels 1 to 6 map to 12 to 17. Level 7 and up, and a
    /// missing key (read as 0), give 18.
    /// </summary>
    public void SetNbMaxHauteurCandy()
    {
        int currentLevel = PlayerPrefs.GetInt("currentLevel");

        switch (currentLevel)
        {
            case 1 :
                nbMaxHauteurCandy = 12;
            break;

            case 2 :
                nbMaxHauteurCandy = 13;
            break;

            case 3:
                nbMaxHauteurCandy = 14;
            break;

            case 4 :
                nbMaxHauteurCandy = 15;
            break;

            case 5 :
                nbMaxHauteurCandy = 16;
            break;

            case 6 :
                nbMaxHauteurCandy = 17;
            break;

            case 7 :
            case 8 :
            case 9 :
            case 10:
                nbMaxHauteurCandy = 18;
            break;

            default:
                nbMaxHauteurCandy = 18;
            break;
        }
    }
}
