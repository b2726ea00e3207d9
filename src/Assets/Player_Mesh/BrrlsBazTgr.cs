/*
 * Switches the joy-tagged player to the bazooka while inside this trigger and back to the
 * remembered weapon on leaving.
 */
using UnityEngine;

public class BrrlsBazTgr : MonoBehaviour {


	public  void OnTriggerEnter(Collider hit){


		if (hit.gameObject.CompareTag ("joy")) {

			hit.GetComponent<jack_fire_control>().SwitchToBazooka();

		}

	}

	void OnTriggerExit(Collider hit)
	{


		if (hit.gameObject.CompareTag ("joy"))
		{
			hit.GetComponent<jack_fire_control> ().SwitchToCurrentWeapon ();
		}



	}
}
