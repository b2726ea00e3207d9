/*
 * Plays one of several clips through a single AudioSource. Each Play method swaps the clip on the
 * same source and starts it, so a new sound cuts off the one already playing.
 */
using UnityEngine;

public class Interaction_Sfx_Controller : MonoBehaviour
{

    public AudioSource source_1;

    public AudioClip ObjComp, NegativeRadio, Denial, DesigRadio, AirStrikeRadio;
    public AudioClip PopUpOpen, PopUpClose;

    void Start()
    {
        // Replaces any source assigned in the Inspector, so the clips play on this object's own
        // AudioSource.
        source_1 = GetComponent<AudioSource>();
    }

    public void PlayObjComp()
    {
        source_1.clip = ObjComp;
        source_1.Play();
    }

    public void PlayNegativeRadio()
    {
        source_1.clip = NegativeRadio;
        source_1.Play();
    }

    public void PlayDenial()
    {
        source_1.clip = Denial;
        source_1.Play();
    }

    public void PlayDesigRadio()
    {
        source_1.clip = DesigRadio;
        source_1.Play();
    }

    public void PlayAirStrikeRadio()
    {
        source_1.clip = AirStrikeRadio;
        source_1.Play();
    }

    public void PlayPopUpSound(bool open)
    {
        if (open)
            source_1.clip = PopUpOpen;
        else
            source_1.clip = PopUpClose;
        source_1.Play();
    }
}
