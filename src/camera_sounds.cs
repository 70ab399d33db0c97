/*
 * Plays its two clips once each through the AudioSource on the same object; Click plays the same
 * click sound.
 */
using UnityEngine;

public class camera_sounds : MonoBehaviour
{
    public AudioClip click_sound;
    public AudioClip mission_accomplish_sound;

    public void play_click_sound()
    {
        GetComponent<AudioSource>().PlayOneShot(click_sound);
    }

    public void Click()
    {
        play_click_sound();
    }

    public void play_mission_accomplish_sound()
    {
        GetComponent<AudioSource>().PlayOneShot(mission_accomplish_sound);
    }
}
