/*
 * Tracks which of six levels the player (the object tagged "joy") is on, and moves the player, the
 * level enemy groups and the objectives to match. Awake takes SelectedLevelIndex from
 * GameDataHolder when that object exists, and otherwise keeps 1. It places the player at that
 * level's start and activates only that level's enemy group. Level numbers 1–6 map to
 * chkpnt0–chkpnt5 and to LevelEnemy[0]–LevelEnemy[5]. UpdateCheckPoint advances only when
 * Objecive_Mgr reports completion. The reset methods put the position, objectives, enemies and
 * health back for a checkpoint.
 */
using UnityEngine;

public class Check_Point_Tracer : MonoBehaviour {

    public GameObject jack;
	public GameObject gamedataholder;
    public GameObject jack_prefab;
    public Transform chkpnt1;
    public Transform chkpnt2;
    public Transform chkpnt3;
    public Transform chkpnt4;
    public Transform chkpnt5;
    public Transform chkpnt0;
    /// <summary>
    /// Holds a 1-based level number; the matching enemy group is LevelEnemy[currentcheckpoint - 1].
    /// </summary>
    public int currentcheckpoint = 1;
    public int levelindex=1;
    public Transform point;

    public GameObject[] LevelEnemy;




	void Awake()
	{
		gamedataholder = GameObject.FindGameObjectWithTag ("GameDataHolder");
        jack = GameObject.FindGameObjectWithTag("joy");

		if (gamedataholder != null) {
			levelindex = gamedataholder.GetComponent<GameDataHolder> ().SelectedLevelIndex;
		}

        // Runs in Awake, so the "joy" object and every LevelEnemy entry must already exist in the
        // scene.
        UpdateJackPositiontoLevel(levelindex);
        UpdateLevelEnemyStatus(levelindex-1);
        currentcheckpoint = levelindex;
	}
    public int GetCurrentLevel()
    {
        return currentcheckpoint;
    }
    public void UpdateJackPositiontoLevel(int index)
	{
		// Any index outside 1–6 leaves the position unchanged, but the rotation below is still
		// applied.
		switch (index){
		case 1:
            jack.transform.position = chkpnt0.position;
            break;
		case 2:
            jack.transform.position = chkpnt1.position;
            break;
		case 3:
            jack.transform.position = chkpnt2.position;
            break;
		case 4:
            jack.transform.position = chkpnt3.position;
            break;
		case 5:
            jack.transform.position = chkpnt4.position;
            break;
		case 6:
            jack.transform.position = chkpnt5.position;
            break;
		}
        // Keeps only the yaw, so the player stands upright after a teleport.
        jack.transform.rotation = Quaternion.Euler(0, jack.transform.eulerAngles.y, 0);
    }
    public void UpdateCheckPoint(int value)
    {
        // Checks completion for value - 1. A trigger passing 2, for example, checks entry 1.
        if (GetComponent<Objecive_Mgr>().Get_Level_Comp_Status(value - 1))
        {
            // Moves only forward, so entering the same or an earlier trigger again does nothing.
            if (value > currentcheckpoint)
            {
                currentcheckpoint = value;
                GetComponent<GamePlayFlowController>().ActivateMsnPassPanel(value-1,true);
            }
        }
        else
        {
            GetComponent<Instruction_Controller>().Instruct_Jack("Objetives still Pending");
        }       
    }
    public Vector3 ReturnLastCheckPoint(int chkpntindex)
    {
        switch (chkpntindex)
        {
            case 1:
                return chkpnt0.position;
            case 2:
                return chkpnt1.position;
            case 3:
                return chkpnt2.position;
            case 4:
                return chkpnt3.position;
            case 5:
                return chkpnt4.position;
            case 6:
                return chkpnt5.position;
            // Any unknown index falls back to the first checkpoint.
            default:
                return chkpnt0.position;
        }
    }

    public void ResetToLastChkPoint()
    {
        UpdateJackPositiontoLevel(currentcheckpoint);
        GetComponent<Objecive_Mgr>().Update_Objectives(currentcheckpoint);
        UpdateLevelEnemyStatus(currentcheckpoint-1);
        jack.GetComponent<Joy_Health>().ResetHealth();
    }
    /// <summary>
    /// At checkpoint 1 this goes to 0. Positioning then does nothing, and
    /// UpdateLevelEnemyStatus(-1) deactivates every group.
    /// </summary>
    public void ResetTo2ndLastChkPoint()
    {
        UpdateJackPositiontoLevel(currentcheckpoint-1);
        currentcheckpoint = currentcheckpoint - 1;
        GetComponent<Objecive_Mgr>().Update_Objectives(currentcheckpoint);
        UpdateLevelEnemyStatus(currentcheckpoint-1);
        jack.GetComponent<Joy_Health>().ResetHealth();
    }

    public void UpdateLevelEnemyStatus(int levelindex)
    {
        // The bound is fixed at 6, so LevelEnemy needs at least six entries. Any levelindex
        // outside 0–5 hides them all.
        for (int i = 0; i < 6; i++)
        {
            if (i == levelindex)
            {
                LevelEnemy[i].SetActive(true);
            }
            else
            {
                LevelEnemy[i].SetActive(false);
            }
        }
    }
    public void deactivatecurlevel()
    {
        LevelEnemy[currentcheckpoint - 1].SetActive(false);
    }

    /// <summary>
    /// Needs currentcheckpoint to be at least 2, or the index is negative.
    /// </summary>
    public void deactivatecurbeforelevel()
    {
        LevelEnemy[currentcheckpoint - 2].SetActive(false);
    }
    /// <summary>
    /// Shows the current level's enemies, refreshes its objectives, then hides the previous level's
    /// group.
    /// </summary>
    public void activatenextlevel()
    {
        LevelEnemy[currentcheckpoint - 1].SetActive(true);
        GetComponent<Objecive_Mgr>().Update_Objectives(currentcheckpoint);
        LevelEnemy[currentcheckpoint - 2].SetActive(false);
    }

    public void RegenerateJack()
    {
        Vector3 chkPnt = ReturnLastCheckPoint(currentcheckpoint);
        // The new player spawns with identity rotation. The old one is destroyed after 4 seconds,
        // but the field points to the new one at once, so later calls act on it.
        GameObject regenerate_jack = Instantiate(jack_prefab, chkPnt, Quaternion.identity);
        Destroy(jack,4.0f);
        jack = regenerate_jack;
    }

    public string Get_Level_Title()
    {
        switch (currentcheckpoint)
        {
            case 1:
                return "Desert Entry";
            case 2:
                return "Mixer Tanks";
            case 3:
                return "Terror Factory";
            case 4:
                return "Construction Site";
            case 5:
                return "Deadly Cave";
            case 6:
                return "Terror Base";
            default:
                // Levels outside 1–6 get a single space as their title.
                return " ";
        }
    }
}
