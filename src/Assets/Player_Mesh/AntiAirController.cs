using UnityEngine;

public class AntiAirController : MonoBehaviour {

    public GameObject antiairgun;
    public GameObject jack;
    public float Angle_Anti_Air = 40f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void AntiAirGunCheck()
    {



    }

}
