/*
 * Keeps a flag for each special item the player holds. Update_Collectibles sets a flag by item
 * name. ResetCollectibles re-enables one level's pickup object and clears the flag for that item.
 */
using UnityEngine;

public class Collecible_Game_Manager : MonoBehaviour {

	public bool C4;
	public bool Bazooka;
	public bool SmokeGrenade;
	public bool LaserDesignator;
	public bool key;
	public GameObject C4_3;
	public GameObject Baz_4;
	public GameObject smoke_5;
	public GameObject desig_2;
	public GameObject key_1;
	

    public void Update_Collectibles(string item)
    {
        // Matching is case-sensitive, and any unknown name changes nothing.
        switch (item)
        {
            case "C4":
                C4 = true;
                break;
            case "Bazooka":
                Bazooka = true;
                break;
            case "SmokeGrenade":
                SmokeGrenade = true;
                break;
            case "LaserDesignator":
                LaserDesignator=true;
                break;
            case "Key":
                key = true;
                break;
        }
    }

    public void ResetCollectibles(int current_level)
    {

		switch (current_level) {

		case 1:key_1.SetActive(true);  
			key=false;
			break;

		case 2:desig_2.SetActive(true);
			LaserDesignator=false;
			break;

		case 3:C4_3.SetActive(true);
			C4=false;
			break;

		case 4:Baz_4.SetActive(true);  
			Bazooka=false;
			break;

		case 5:smoke_5.SetActive(true);
			SmokeGrenade=false;
			break;

		// Level 6 and any value outside 1–6 leave every flag and object unchanged.
		case 6:break;

		}


    }
}
