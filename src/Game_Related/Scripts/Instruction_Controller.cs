/*
 * Shows short text messages to the player. Instruct_Jack puts a message in ins_panel and hides it
 * after 4 s, and SetInsText does the same for instext with 2 s. Train_Jack picks three briefing
 * lines for the level reported by Check_Point_Tracer, and Delay_Training_Msg plays them at 4 s
 * intervals.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Instruction_Controller : MonoBehaviour {
    public GameObject instext;
    public GameObject ins_panel;
    public GameObject arrow;
    public string msg1;
    public string msg2;
    public string msg3;
	// Use this for initialization
	void Start () {
	
	}
    public IEnumerator WaitForStartInsPanel()
    {
        yield return new WaitForSeconds(1f);
        Train_Jack();
    }
    /// <summary>
    /// Drops the message while instext is already visible, so a second call within 2 s is lost.
    /// </summary>
    public void SetInsText(string ins)
    {
        if(!instext.activeSelf)
        {
            instext.SetActive(true);
            instext.GetComponentInChildren<Text>().text = ins;
            StartCoroutine(DisableText());
        }
       
    }
    public IEnumerator DisableText()
    {
        yield return new WaitForSeconds(2f);
        instext.SetActive(false);
    }
    /// <summary>
    /// Always overwrites the panel, and hide timers are never cancelled, so an earlier call's timer
    /// can hide a later message before its own 4 s have passed.
    /// </summary>
    public void Instruct_Jack(string msg)
    {
        ins_panel.SetActive(true);
        ins_panel.GetComponentInChildren<Text>().text = msg;
        StartCoroutine(Disable_Ins_panel());
    }
    public IEnumerator Disable_Ins_panel()
    {
        yield return new WaitForSeconds(4f);
        ins_panel.SetActive(false);
    }
    public void Train_Jack()
    {
        Instruct_Jack("Letś Get Started Soldier");
        // Levels outside 1–6 leave msg1–msg3 holding whatever values they had before.
        int levelindex = GetComponent<Check_Point_Tracer>().GetCurrentLevel();
        switch (levelindex)
        {
            case 1:
                msg1 = "We are at Entry of this Desert!Long Way to Go";
                msg2 = "Lets Clear this level by securing this checkpoint";
                msg3 = "Enemies will be alert once you move closer!take closer aim and shoot";
                break;
            case 2:
                msg1 = "Ok so this is Industrial Plant";
                msg2 = "Designate industrial tanks here for our air support team";
                msg3 = "this will be a big hit to their terror plans";
                break;
            case 3:
                msg1 = "Factory is loaded with their vital data and location footprints";
                msg2 = "Clear this area and get those intels";
                msg3 = "Also ,Destroy their mixer plants by C4";
                break;
            case 4:
                msg1 = "Construction Site, a deadly space ,be aware";
                msg2 = "find a bazooka here somewhere";
                msg3 = "Secure this perimeter,also take care of rocket launcher";
                break;
            case 5:
                msg1 = "Deep Cave is full of patrolling soldiers,beware!!";
                msg2 = "Use smoke grenades to take cover";
                msg3 = "clearing this area will take you closer to final destination";
                break;
            case 6:
                msg1 = "Wohh, this is final level soldier";
                msg2 = "Plant c4 at Tanks parked here & Destroy the Gunship";
                msg3 = "After You finish , fly the escape helicopter ready on roof for you!!";
                break;


        }
        StartCoroutine(Delay_Training_Msg());

    }
    /// <summary>
    /// Timeline after Train_Jack: greeting at 0 s, msg1 at 4 s, msg2 at 8 s, msg3 at 12 s, closing
    /// line at 16 s.
    /// </summary>
    public IEnumerator Delay_Training_Msg()
    {
        yield return new WaitForSeconds(4f);
        Instruct_Jack(msg1);
        yield return new WaitForSeconds(4f);
        Instruct_Jack(msg2);
        yield return new WaitForSeconds(4f);
        Instruct_Jack(msg3);
        yield return new WaitForSeconds(4f);
        Instruct_Jack("Good Luck Soldier");
    }
}
