using UnityEngine;

public class Joy_Score : MonoBehaviour {
	
	public AudioClip thatsahit;
	
	//Added following code for kill score
	public int Score;
	

	// Use this for initialization
	void Start ()
	{
		Score = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	public void Score_Up(int scoreup)
	{
		Score = Score + scoreup;
		// Plays only when the total lands on an exact multiple of 1000, e.g. 800 + 200.
		if(Score%1000 == 0)
		{
			GetComponent<AudioSource>().clip = thatsahit;
			GetComponent<AudioSource>().volume = 0.8f;
			GetComponent<AudioSource>().Play();
		}
		ScoreTextManager.Scoretext = Score;
		
		// The display was set before this reset, so it still shows the value above 60000.
		if (Score > 60000)
		{
			Score = 0;
		}
	}
}
