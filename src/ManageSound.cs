using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays one-shot effects from scene objects found by name, and controls the background music on
/// UI_scene1.
/// </summary>
public class ManageSound : MonoBehaviour
{
    AudioSource generalMusic;

    // Use this for initialization
    void Start()
    {
        generalMusic = GameObject.Find("UI_scene1").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void activeEffectDouble()
    {
        // Looked up on every call, so the named object must exist in the current scene.
        AudioSource anotherAudioSource = GameObject.Find("soundDouble").GetComponent<AudioSource>();
        anotherAudioSource.Play();
    }

    public void activeEffectFailed()
    {
        AudioSource anotherAudioSource = GameObject.Find("soundFailed").GetComponent<AudioSource>();
        anotherAudioSource.Play();
    }

    public void activeEffectCrash()
    {
        AudioSource anotherAudioSource = GameObject.Find("soundCrash").GetComponent<AudioSource>();
        anotherAudioSource.Play();
    }

    public void activeEffectCandy()
    {
        AudioSource anotherAudioSource = GameObject.Find("soundCandy").GetComponent<AudioSource>();
        anotherAudioSource.Play();
    }

    public void activeEffectPlume()
    {
        AudioSource anotherAudioSource = GameObject.Find("soundPlume").GetComponent<AudioSource>();
        anotherAudioSource.Play();
    }

    public void activeMusic()
    {
        generalMusic.Play();
    }

    public void desactiveMusic()
    {        
        generalMusic.Stop();
    }

    public void setSoundSpeed(float speed)
    {
        // Fetched again here because this can run before Start, e.g. from ScenarioGame.Start.
        // Pitch also sets tempo, so 1.2 plays 20% faster.
        generalMusic = GameObject.Find("UI_scene1").GetComponent<AudioSource>();
        generalMusic.pitch = speed;
    }
}
