using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnApplication : MonoBehaviour
{
    /// <summary>
    /// Loads by scene name, so "menu" must be listed in the build settings. Time runs again first, as
    /// pause and game over stop it.
    /// </summary>
    public void Return()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("menu");
    }
}
