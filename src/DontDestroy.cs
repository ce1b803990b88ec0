/*
 * Keeps this object alive across scene loads, starting from its first frame.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{      
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
