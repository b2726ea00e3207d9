/*
 * Holds four pickup prefabs and spawns one of them at a given position and rotation on request.
 * Each Generate_ method makes a new instance and returns no reference to it.
 */
using UnityEngine;

public class Collectible_Mgr : MonoBehaviour {

    public GameObject HealthCollectible;
    public GameObject BulletCollectible;
    public GameObject GrenadeCollectible;
    public GameObject KeyCollectible;

	// Use this for initialization
	void Start () {
	
	}
	
    public void Generate_Collectible_Health(Vector3 pos, Quaternion rot)
    {
        Instantiate(HealthCollectible,pos,rot);
    }
    public void Generate_Collectible_Bullets(Vector3 pos, Quaternion rot)
    {
        Instantiate(BulletCollectible,pos,rot);
    }
    public void Generate_Collectible_Grenades(Vector3 pos, Quaternion rot)
    {
        Instantiate(GrenadeCollectible,pos,rot);
    }
    public void Generate_Collectible_Keys(Vector3 pos, Quaternion rot)
    {
        Instantiate(KeyCollectible,pos,rot);
    }
}
