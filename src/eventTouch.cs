/*
 * Spawns a plume at the bird's position when the screen is touched or any key is held, with only
 * one plume allowed at a time. After a spawn, addPlume stays false until this object's x plus the
 * bird's x lies outside the camera turn margin. It then re-arms and tells ScenarioGame to show the
 * plume indicator again. The width of the new plume's collider depends on the screen's aspect
 * ratio.
 */
using UnityEngine;

public class eventTouch : MonoBehaviour {

    public GameObject plumeObject;
    public GameObject bird;
    private GameObject myNewPlume;
    private float largeurCollision;
    private int largeur;
    private int hauteur;
    private float echelle;
    private Camera myCamera;
    private ScenarioGame scenarioGame;
    private ManageSound manageSound;
    private bool addPlume = true;

    // Use this for initialization
    void Start () {
        addPlume = true;
        myCamera = Camera.main;
        scenarioGame = GameObject.Find("Scenario").GetComponent<ScenarioGame>();
        manageSound = GameObject.Find("Sound").GetComponent<ManageSound>();
    }

    // Update is called once per frame
    void Update () {
   
        if (!addPlume)
        {
            // This is the same margin birdMove uses: camera x plus or minus 0.75 times
            // orthographicSize.
            if (myCamera.transform.position.x + (myCamera.orthographicSize * 1.5) / 2 < transform.position.x +bird.transform.position.x || myCamera.transform.position.x - (myCamera.orthographicSize*1.5) / 2 > transform.position.x + bird.transform.position.x)
            {
                addPlume = true;
                scenarioGame = GameObject.Find("Scenario").GetComponent<ScenarioGame>();
                scenarioGame.setPlumeVisible(true);               
            }
        }
		// Input.anyKey stays true while a key or mouse button is held, so a held input spawns
		// again as soon as addPlume re-arms.
		if(Input.touchCount>0 || Input.anyKey){//si on touche l'écran
            
            if (addPlume)
            {
                addPlume = false;
                largeur = Screen.width;
                hauteur = Screen.height;

                echelle = 7;
                // Height is divided by width. For example, 1080x1920 gives about 1.78, so the
                // collider width is 1, while 768x1024 gives 1.33 and width 2.3.
                float ratio = (float)hauteur / largeur;
                if (ratio >= 1.7){
                    echelle = 6.3f;
                    largeurCollision = 1;
                }
                if (ratio < 1.7 && ratio >= 1.6)
                {
                    echelle = 7;
                    largeurCollision = 1;
                }
                if (ratio < 1.6 && ratio >= 1.34)
                {
                    echelle = 7;
                    largeurCollision = 1;
                }
                if (ratio < 1.34)
                {
                    echelle = 7;
                    largeurCollision = 2.3f;
                }

                myNewPlume = Instantiate(plumeObject,bird.transform.position,Quaternion.identity);

                BoxCollider2D myCollider = myNewPlume.GetComponent<BoxCollider2D>();
                // Only the collider width varies with the ratio; the height is always 5.6.
                myCollider.size = new Vector2(largeurCollision,5.6f);

                // The indicator stays hidden while this plume is out and comes back when the check
                // above re-arms.
                scenarioGame.setPlumeVisible(false);
                manageSound.activeEffectPlume();
            }

		}
	}
}
