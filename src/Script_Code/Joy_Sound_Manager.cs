using UnityEngine;

public class Joy_Sound_Manager : MonoBehaviour 
{
	//handle all management of jack sounds
	public AudioClip startaction;
	public AudioSource source;
	
	void Awake()
	{
		source = GetComponent<AudioSource>();
		// Clip and volume are prepared here; nothing in this class plays them.
		source.clip = startaction;
		source.volume = 1.0f;
		
	}
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
