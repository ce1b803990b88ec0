using UnityEngine;

public class candy : MonoBehaviour {

    private ManageSound manageSound;
    public GameObject cible;
    private ScenarioGame scenarioGame;

	// Use this for initialization
	void Start () {
        manageSound = GameObject.Find("Sound").GetComponent<ManageSound>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //Si la collision se fait avec la plume
    void OnCollisionEnter2D(Collision2D otherObj)
    {
        if (otherObj.gameObject.name == "plume(Clone)")
        {//détruit le bloc
            Destroy(gameObject);
            scenarioGame = GameObject.Find("Scenario").GetComponent<ScenarioGame>();
            scenarioGame.DecrementCandy();
            manageSound.activeEffectCandy();
        }
    }  
}
