/*
 * After each scene load, this adds an EventSystem with a standalone input module if the scene
 * lacks one, so UI input keeps working.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour
{
    void OnLevelWasLoaded()
    {
        if (!FindObjectOfType<EventSystem>())
        {
            var es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            var sim = es.AddComponent<StandaloneInputModule>();
            sim.forceModuleActive = true;
        }
    }
}
