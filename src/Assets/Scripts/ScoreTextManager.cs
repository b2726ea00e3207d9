using UnityEngine;
using UnityEngine.UI;

public class ScoreTextManager : MonoBehaviour {

	Text ttext;
	/// <summary>
	/// Static, so every instance shares it; each Awake resets it to zero.
	/// </summary>
	public static int Scoretext;//stores local score
    public int CurScore;
    ///total game manager
    public GameObject game_mgr;
    public int Kills;

    private void Awake()
    {
        // Needs a Text on this object or a child, since it is written on the next lines.
        ttext = GetComponentInChildren<Text> ();
			Scoretext=0;
			ttext.text= CurScore.ToString();
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
    }

    public void UpdateScore(int amount)
    {
        CurScore+= amount;
        ttext.text= CurScore.ToString();
        // Every call counts as one kill, whatever the amount.
        Kills++;
    }
    /// <summary>
    /// Func Return Score
    /// </summary>
    /// <returns></returns>
    public int GetScore()
    {
        return CurScore;
    }
    /// <summary>
    /// Set update Score
    /// </summary>
    /// <param name="amount"></param>
    public void SetUpdatedScore(int amount)
    {
        // Replaces the score without touching Kills.
        CurScore = amount;
        ttext.text = amount.ToString();
    }
    /// <summary>
    /// Func to Get Kills
    /// </summary>
    /// <returns></returns>

    public int GetKills()
    {
        return Kills;
    }

}
