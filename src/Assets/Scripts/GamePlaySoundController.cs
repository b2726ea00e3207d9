/*
 * Plays sound effects through one AudioSource taken from this object in Start. Each Play method
 * assigns its clip and starts playback only when the source is idle. Some also set the volume (0.5
 * for clicks and bombs, 1.0 for air strikes and C4), and the rest keep whatever volume the last
 * call left. The unlock sound also schedules an objective-complete cue on the object tagged
 * "InteractionSfx".
 */
using UnityEngine;
using System.Collections;

public class GamePlaySoundController : MonoBehaviour
{

    public AudioSource source_1;

    public AudioClip Buttonpress, gunclip, bombclip, airstrike;
    public AudioClip UnlockComp, C4plant,explosion, Reload,AntiAirClip, jack_die;

    public GameObject interactionsfx;

    void Start()
    {
        source_1 = GetComponent<AudioSource>();
        // Found by tag once; PlayObjCompSfx depends on it.
        interactionsfx = GameObject.FindGameObjectWithTag("InteractionSfx");
    }

    public void PlayClickSound()
    {
        source_1.clip = Buttonpress;
        source_1.volume = 0.5f;
        if (!source_1.isPlaying)
            source_1.Play();
    }

    public AudioClip ak47_multi, uzi_multi, m4a1_multi, machine_multi, ak47_single, uzi_single, m4a1_single, machine_single;

    public void PlayGunSound(bool multiburst, int windex)
    {

        // Index 0 picks the ak47 clips, 1 the m4a1, 2 the uzi and 3 the machine clips, an order
        // that differs from the field declarations. Any other index keeps the previous clip, which
        // may then be played.
        switch (windex)
        {
            case 0:
                if (multiburst)
                    source_1.clip = ak47_multi;
                else
                    source_1.clip = ak47_single;
                break;

            case 1:
                if (multiburst)
                    source_1.clip = m4a1_multi;
                else
                    source_1.clip = m4a1_single;
                break;

            case 2:
                if (multiburst)
                    source_1.clip = uzi_multi;
                else
                    source_1.clip = uzi_single;
                break;

            case 3:
                if (multiburst)
                    source_1.clip = machine_multi;
                else
                    source_1.clip = machine_single;
                break;

            default:
                break;
        }

        if (!source_1.isPlaying)
        {
            source_1.Play();
        }
    }

    /// <summary>
    /// Stops any clip that is playing, not only gun sounds, because every effect shares source_1.
    /// </summary>
    public void Stop_Gun_Sound()
    {
        if (source_1.isPlaying)
        {
            source_1.Stop();
        }
    }

    public void PlayAntiAirGunSound()
    {
        source_1.clip = AntiAirClip;
        if (!source_1.isPlaying)
        {
            source_1.Play();
        }
    }


    public void PlayBombSound()
    {
        source_1.clip = bombclip;
        source_1.volume = 0.5f;
        if (!source_1.isPlaying)
            source_1.Play();
    }

    public void PlayExplosionSound()
    {
        source_1.clip = explosion;
        if (!source_1.isPlaying)
            source_1.Play();
    }


    public void PlayAirStrikeSound()
    {
        source_1.clip = airstrike;
        source_1.volume = 1.0f;
        if (!source_1.isPlaying)
            source_1.Play();
    }

    public void PlayUnlockIntell()
    {
        source_1.clip = UnlockComp;
        if (!source_1.isPlaying)
        {
            source_1.Play();
        }
    }
    public void PlayReloadSound()
    {
        source_1.clip = Reload;
        if (!source_1.isPlaying)
        {
            source_1.Play();
        }
    }
    public void PlayUnlockCompSound()
    {
        source_1.clip = UnlockComp;
        if (!source_1.isPlaying)
        {
            source_1.Play();
            // The follow-up cue is scheduled only when this call started playback, and it waits 2
            // seconds of game time.
            StartCoroutine("PlayObjCompSfx");
        }
    }

    public IEnumerator PlayObjCompSfx()
    {
        yield return new WaitForSeconds(2.0f);
        interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayObjComp();
    }

    public void PlayC4Plant()
    {
        source_1.clip = C4plant;
        source_1.volume = 1.0f;
        if (!source_1.isPlaying)
        {
            source_1.Play();
        }
    }
    public void PlayJackDieSound()
    {
        source_1.clip = jack_die;
        if (!source_1.isPlaying)
        {
            source_1.Play();
        }
    }
}
