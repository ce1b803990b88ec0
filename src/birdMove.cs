/*
 * Drives the bird. It starts near the camera's upper left and flies sideways, and each time it
 * passes a margin beyond the camera's centre it reverses and drops lower. Its speed comes from the
 * saved level. Touching a candy sets the Mort animator flag and plays a crash sound. Once the
 * animator reaches the fin state, ScenarioGame.SetGameOver is called a single time. Every turn
 * also calls ScenarioGame.initInfosVisible(false).
 */
using UnityEngine;

public class birdMove : MonoBehaviour {

    public float speed = 200f;
    public bool isDirectionRight = true;
    private Animator anim;
    public float yPosition;
    public float xPosition;
    private Camera myCamera;
    private bool isGameOver;
    private bool oneTouchDead;
    private bool isWin;
    private ScenarioGame scenarioGame;
    private ManageSound manageSound;


	// Use this for initialization
	void Start () {
        oneTouchDead = false;
        isGameOver = false;
        manageSound = GameObject.Find("Sound").GetComponent<ManageSound>();
        scenarioGame = GameObject.Find("Scenario").GetComponent<ScenarioGame>();
        anim = GetComponent<Animator>();
        anim.SetBool("Mort",false);
        myCamera = Camera.main;
        // Worked example: with the camera at (0,0) and orthographicSize 5, x = (0 - 2.5) * 0.8 =
        // -2 and y = (0 + 5) * 0.8 = 4.
        xPosition = (myCamera.transform.position.x - myCamera.orthographicSize / 2)*0.8f ;
        yPosition = (myCamera.transform.position.y + myCamera.orthographicSize)*0.8f;
        transform.position = new Vector3(xPosition, yPosition, transform.position.z);

        // Any speed set in the Inspector is replaced here by the level-based value.
        setSpeed();
    }
	
	// Update is called once per frame
	void Update () {
        // Scaling by Time.deltaTime makes speed a distance per second, and it makes the step zero
        // while Time.timeScale is 0.
        float distanceCourse = (speed * Time.deltaTime);
        // The turn margin is camera x plus or minus 0.75 times orthographicSize. With size 5
        // centred at 0, the bird turns once x exceeds 3.75 going right or drops below -3.75 going
        // left. Each turn lowers yPosition by 50.
        if (isDirectionRight && myCamera.transform.position.x + (myCamera.orthographicSize * 1.5) / 2 < transform.position.x)
        {
            isDirectionRight = false;
            yPosition -= 50;
            scenarioGame.initInfosVisible(false);
        }

        if(!isDirectionRight && myCamera.transform.position.x - (myCamera.orthographicSize*1.5) / 2 > transform.position.x){
            isDirectionRight = true;
            yPosition -= 50;
            scenarioGame.initInfosVisible(false);
        }

        if (isDirectionRight)
        {
            anim.SetBool("Gauche", false);
            transform.Translate(distanceCourse, 0, 0);
        }else{
            anim.SetBool("Gauche", true);
            transform.Translate(-distanceCourse, 0, 0);
        }
        // Y is forced back to yPosition every frame, so the 50-unit drop takes effect in one step.
        transform.position = new Vector3(transform.position.x,yPosition, transform.position.z);
            
        // The animator stays in fin over many frames, and the isGameOver flag keeps SetGameOver
        // from being called again.
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("fin") && !isGameOver){
            isGameOver = true;
            scenarioGame.SetGameOver();
        }
	}

    private void OnCollisionEnter2D(Collision2D otherObj)
    {

        // Candies are matched by the names of their clones, candy1 to candy5. oneTouchDead makes
        // later hits ignored, so the death animation and crash sound start only once.
        if (otherObj.gameObject.name == "candy1(Clone)"
            || otherObj.gameObject.name == "candy2(Clone)"
            || otherObj.gameObject.name == "candy3(Clone)"
            || otherObj.gameObject.name == "candy4(Clone)"
            || otherObj.gameObject.name == "candy5(Clone)"
            )
        {
            if(!oneTouchDead){
                oneTouchDead = true;
                anim.SetBool("Mort", true);
                manageSound.activeEffectCrash();
            }
        }
    }

    public void setSpeed()
    {
        // GetInt gives 0 for a missing key, and 0 falls to the default. For example, level 9 gives
        // 240, while 0 or 21 and above give 350.
        int currentLevel = PlayerPrefs.GetInt("currentLevel");

        switch (currentLevel)
        {
            case 1:
                speed = 100;
                break;
            case 2:
                speed = 120;
                break;
            case 3:
                speed = 140;
                break;
            case 4:
                speed = 160;
                break;
            case 5:
                speed = 180;
                break;
            case 6:
                speed = 200;
                break;
            case 7:
            case 8:
            case 9:
            case 10:
                speed = 240;
                break;
            case 11:
            case 12:
            case 13:
                speed = 260;
                break;
            case 14:
            case 15:
                speed = 280;
                break;
            case 16:
            case 17:
                speed = 300;
                break;
            case 18:
            case 19:
            case 20:
                speed = 320;
                break;
            default:
                speed = 350;
                break;
        }
    }
}
