using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnApplication : MonoBehaviour
{
    /// <summary>
    /// Loads by scene name, so "menu" must be listed in the build settings.
    /// </summary>
    public void Return()
    {
        SceneManager.LoadScene("menu");
    }
}
