/*
 * Toggles pause. ExecutePause shows both pause panels, sets Time.timeScale to 0 and stops the
 * music. A second call, or UndoPause, sets the scale back to 1, hides the panels and restarts the
 * music. If isPaused is true in the Inspector, Start leaves the panels as they are.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class topBar : MonoBehaviour {

    public bool isPaused;
    public GameObject pausePanel;
    public GameObject backgroundPausePanel;
    private ManageSound manageSound;

	// Use this for initialization
	void Start () {
        manageSound = GameObject.Find("Sound").GetComponent<ManageSound>();
        if (!isPaused)
        {
            pausePanel.SetActive(false);
            backgroundPausePanel.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ExecutePause()
    {
        if(!isPaused){
            isPaused = true;
            pausePanel.SetActive(true);
            backgroundPausePanel.SetActive(true);
            // A time scale of 0 makes Time.deltaTime 0, which halts birdMove's movement and makes
            // plume clear its particles.
            Time.timeScale = 0f;
            manageSound.desactiveMusic();
        }else{
            UndoPause();
        }
    }

    public void UndoPause(){
        // The guard makes UndoPause do nothing when the game is not paused, so repeated calls
        // change nothing.
        if (isPaused)
        {
            isPaused = false;
            Time.timeScale = 1f;
            pausePanel.SetActive(false);
            backgroundPausePanel.SetActive(false);
            manageSound.activeMusic();
        }
    }
}
