/*
 * Each frame, a plume spawns a particle at its position, scaled by a factor from the screen ratio.
 * Once it falls below the camera's bottom edge, it removes itself and every tagged particle. It
 * records whether any candy was hit and whether hits came from more than one x column. On removal
 * it calls setFailedVisible when no candy was hit and setDoubleVisible when two columns were hit.
 */
using UnityEngine;

public class plume : MonoBehaviour {

    public GameObject ParticuleObject;
    private int largeur;
    private int hauteur;
    private float echelle;
    private ScenarioGame scenarioGame;
    private bool candyDestroyed;
    private bool twoColumnsDestroyed;
    private float firstColumnX;
    private Camera myCamera;

	// Use this for initialization
	void Start () {
        myCamera = Camera.main;
        candyDestroyed = false;
        twoColumnsDestroyed = false;
        // 999999.9f marks that no candy has been hit yet, and OnCollisionEnter2D checks for it
        // before taking the first column's x.
        firstColumnX = 999999.9f;
        largeur = Screen.width;
        hauteur = Screen.height;

        echelle = 7;
        // Only a ratio of 1.7 or more changes the scale. For example, 1080x1920 gives 1.78 and a
        // scale of 6.3, and every other ratio keeps 7.
        float ratio = (float)hauteur / largeur;
        if (ratio >= 1.7)
        {
            echelle = 6.3f;
        }
        if (ratio < 1.7 && ratio >= 1.6)
        {
            echelle = 7;
        }
        if (ratio < 1.5 && ratio >= 1.34)
        {
            echelle = 7;
        }
        if (ratio < 1.34)
        {
            echelle = 7;
        }
    }
	
	// Update is called once per frame
	void Update () {
        //création de particules
        GameObject myNewParticule = Instantiate(ParticuleObject,transform.position,Quaternion.identity);

        myNewParticule.transform.localScale = new Vector3(echelle,echelle,1);

        //histoire de suppression de la plume à une certaine distance
        if (myCamera.transform.position.y - myCamera.orthographicSize > transform.position.y)
        {
            // The bottom edge is camera y minus orthographicSize. Destroy takes effect at the end
            // of the frame, so the reporting below still runs.
            Destroy(gameObject);
            CleanParticules();

            scenarioGame = GameObject.Find("Scenario").GetComponent<ScenarioGame>();

            if (!candyDestroyed)
            {
                scenarioGame.setFailedVisible(true);
            }
            if (twoColumnsDestroyed)
            {
                scenarioGame.setDoubleVisible(true);
            }
            candyDestroyed = false;
            twoColumnsDestroyed = false;
            firstColumnX = 999999.9f;
        }

        // Time.deltaTime is 0 while Time.timeScale is 0, as during topBar's pause, so particles
        // are cleared on every paused frame.
        if (Time.deltaTime == 0)
        {
            CleanParticules();
        }
	}

    void OnCollisionEnter2D(Collision2D otherObj)
    {
        if (otherObj.gameObject.name == "candy1(Clone)"
        || otherObj.gameObject.name == "candy2(Clone)" 
        || otherObj.gameObject.name == "candy3(Clone)" 
        || otherObj.gameObject.name == "candy4(Clone)"
        || otherObj.gameObject.name == "candy5(Clone)")
        {
            candyDestroyed = true;
            float candyX = otherObj.gameObject.transform.position.x;

            if(firstColumnX == 999999.9f){
                firstColumnX = candyX;
            }
            // The x values are compared exactly, so candies at the same x count as one column. A
            // first hit at 1.5 and a later one at 3.0 set twoColumnsDestroyed.
            if(candyX!=firstColumnX){
                twoColumnsDestroyed = true;
            }
        }
    }

    private void CleanParticules(){
        // The tag search finds all active particles with that tag, including those left by other
        // plumes.
        GameObject[] allObjects = GameObject.FindGameObjectsWithTag("ParticulesPlumes");
        foreach (GameObject particule in allObjects)
        {
            Destroy(particule);
        }
    }
}
