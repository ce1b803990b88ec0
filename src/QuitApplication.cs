/*
 * Closes the running player application when Quit is invoked.
 */
using UnityEngine;

public class QuitApplication : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
