using UnityEngine;

public class BrrlsBazTgr : MonoBehaviour {


	public  void OnTriggerEnter(Collider hit){


		if (hit.gameObject.CompareTag ("joy")) {

			hit.GetComponent<jack_fire_control>().SwitchToBazooka();

		}

	}

	void OnTriggerExit(Collider hit1)
	{


		if (hit1.gameObject.CompareTag ("joy"))
		{
			hit1.GetComponent<jack_fire_control> ().SwitchToCurrentWeapon ();
		}



	}
}
