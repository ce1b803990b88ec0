/*
 * Plays one-shot effects by looking up named sound objects at call time, and starts, stops and
 * re-pitches the background music source on "UI_scene1".
 */
using UnityEngine;
using UnityEngine.Audio;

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
        GameObject.Find("soundDouble").GetComponent<AudioSource>().Play();
    }

    public void activeEffectFailed()
    {
        GameObject.Find("soundFailed").GetComponent<AudioSource>().Play();
    }

    public void activeEffectCrash()
    {
        GameObject.Find("soundCrash").GetComponent<AudioSource>().Play();
    }

    public void activeEffectCandy()
    {
        GameObject.Find("soundCandy").GetComponent<AudioSource>().Play();
    }

    public void activeEffectPlume()
    {
        GameObject.Find("soundPlume").GetComponent<AudioSource>().Play();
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
        // Looks the music source up again so the pitch can be set even before Start has cached it.
        generalMusic = GameObject.Find("UI_scene1").GetComponent<AudioSource>();
        // Changing an AudioSource's pitch also changes its playback speed.
        generalMusic.pitch = speed;
    }
}
