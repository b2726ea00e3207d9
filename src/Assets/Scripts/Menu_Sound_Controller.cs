/*
 * Plays the button-press clip at half volume through the AudioSource on this object, which Start
 * fetches.
 */
using UnityEngine;

public class Menu_Sound_Controller : MonoBehaviour
{

    public AudioSource source_menu;
    public AudioSource source_click;

    public AudioClip Buttonpress;

    void Start()
    {
        source_click = GetComponent<AudioSource>();
    }

    public void PlayClickSound()
    {
        source_click.clip = Buttonpress;
        source_click.volume = 0.5f;
        source_click.Play();
    }
}
