/*
 * When an object tagged "joy" enters this trigger, it switches the view and audio listening to
 * Esc_Camera, hides jhonny_final two seconds later, and asks the Game_Manaer on the object tagged
 * "Game_manager" to run the "Esc_Heli" interaction. game_mgr is found in Start, so it must exist
 * before any trigger fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class ExtractionPoint : MonoBehaviour
{
    public GameObject game_mgr;
    public GameObject jhonny_final;
    public GameObject Esc_Camera;
    public bool blast;

    private void Start()
    {
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
    }

    public void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "joy")
        {
          Esc_Camera.GetComponent<Camera>().enabled = true;
          Esc_Camera.GetComponent<AudioListener>().enabled = true;
          // Runs as a coroutine, so the camera switch and the interaction call happen at once
          // while the hide waits.
          StartCoroutine("Deactivate_Jack");
          game_mgr.GetComponent<Game_Manaer>().Activate_Interaction("Esc_Heli");

        }
    }

    public IEnumerator Deactivate_Jack()
    {
      yield return new WaitForSeconds(2.0f);
      jhonny_final.SetActive(false);
    }
}
