/*
 * Controls the escape helicopter. When enabled, it switches the background music source to the
 * helicopter clip and plays it. After Permit_To_Fly(true), Update raises it every frame.
 * ActivateEndGame hands off to GamePlayFlowController.
 */
using UnityEngine;

public class Escape_heli : MonoBehaviour {

    public Vector3 moveupvector;
    public Transform origin;
    public Transform localblastpoint;
    public bool moveup;
    public GameObject BG_Music;
    public GameObject BlastPref;
    public GameObject game_mgr;
    public AudioSource bgsource;
    public AudioClip Heliclip;

	// Use this for initialization
	void Start () {
        moveupvector=new Vector3(0.0f,0.5f,0.0f);
        origin=this.transform;
        bgsource = BG_Music.GetComponent<AudioSource>();
        moveup = false;
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
	}
	
	// Update is called once per frame
	void Update () {
        move_up();
	}
    void move_up()
    {
        // Scaled by frame time, so it rises 0.5 units per second: 2 units after 4 seconds.
        if(moveup)
        transform.position+=moveupvector*Time.deltaTime;
    }

    public void Permit_To_Fly(bool permit)
    {
        moveup = permit;
    }

    public void ActivateEndGame()
    {
        game_mgr.GetComponent<GamePlayFlowController>().ActivateEndGameUI();
    }
    /// <summary>
    /// Unity calls OnEnable before Start, so the audio source is looked up here as well.
    /// </summary>
    public void OnEnable()
    {
        bgsource = BG_Music.GetComponent<AudioSource>();
        bgsource.clip = Heliclip;
        bgsource.Play();
    }
}
