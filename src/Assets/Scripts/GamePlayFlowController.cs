/*
 * Runs the in-level flow: an intro fade sequence at start, polling of on-screen buttons every
 * frame, and the pass, fail and game-complete panels with their score bonus and medal. Sibling
 * components on this object (sound, retry parameters, checkpoint tracer, collectibles,
 * instructions, game manager) do the actual work, and this class orders their calls. Pause is the
 * shared flag: panels set it at once and freeze time after a delay through FreezeGame. The resume,
 * retry, continue, menu and back handlers check it to restore Time.timeScale and the right
 * background clip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Audio;
using UnityStandardAssets.CrossPlatformInput;

public class GamePlayFlowController : MonoBehaviour
{

    /// <summary>
    /// FreezeGame tests four of these (pause, fail, pass and game complete) when deciding whether
    /// to stop time.
    /// </summary>
    public GameObject pausepanel, MisnFailpanel, MisnPasspanel, Gamecompanel, scoretext, Help_Panel;

    /// <summary>
    /// Score and Kills are copied from the ScoreTextManager each time a result panel opens, so they
    /// keep no running total of their own.
    /// </summary>
    private int Score;
    private int Kills;
    public Text score_fail, kill_fail, score_pass, kill_pass;
    public GameObject Endjack, BlastPref;
    public Transform[] blastpoints;
    public Sprite gold, silver, bronze;
    public Image medal_image;
    public Text bonus_text;
    public Text text_title;
    public Text text_level_title_pause;

    public GameObject retry_pass, retry_fail, continue_pass;

    public GameObject BgMusic;
    public GameObject retry_pause;

    public AudioSource BGSource;
    public AudioClip BGmusic;
    public AudioClip MenuTone, heliclip;
    /// <summary>
    /// Set when a panel opens, before time is frozen; handlers read it to know they must put
    /// Time.timeScale back to 1.
    /// </summary>
    public bool Pause = false;
    private int blastindex = 0;

    public Transform localblastpoint;

    public GameObject Heli_intro;
    public GameObject Cam_Intro;
    public GameObject Heli_Enemy, FadeScreen, captain_image, text_final;
    public GameObject Quit_Pass;
    public GameObject Pass_Retry, Pass_Continue;
    /// <summary>
    /// fadeintime is the wait before the intro fade starts; fadeoutime is the gap between fading in
    /// and destroying the intro helicopter and camera.
    /// </summary>
    public float fadeintime, fadeoutime;
    public GameObject Music_Pause;

    public Sprite Sfx, Mute;

    public AudioMixer mixer_game;
    /// <summary>
    /// Toggled by the Music_Pause button; true while the mixer's mastervolume is at -80 dB.
    /// </summary>
    public bool IsMuted = false;

    void Start()
    {
        // Cached once; every later music switch reuses this source.
        BGSource = BgMusic.GetComponent<AudioSource>();
        StartCoroutine("IntroFunctionHeli");

    }

    public IEnumerator IntroFunctionHeli()
    {
      yield return new WaitForSeconds(fadeintime);
      StartCoroutine("FirstFadeInFadeOut");
    }

    /// <summary>
    /// The intro helicopter and camera are destroyed between the fade in and the fade out, and the
    /// training instructions start only after that.
    /// </summary>
    public IEnumerator FirstFadeInFadeOut()
    {
      IdleToFadeIn();
      yield return new WaitForSeconds(fadeoutime);
      Destroy(Heli_intro);
      Destroy(Cam_Intro);
      FadeOut();
      GetComponent<Instruction_Controller>().Train_Jack();
    }

    void Update()
    {
        // Each handler plays the click sound first, then acts on its button.
        if (CrossPlatformInputManager.GetButtonDown("Pause"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            // Acts only while the pause panel is closed, so a second press does not restart the
            // menu tone or queue another freeze.
            if (!pausepanel.activeSelf)
            {
                BGSource.clip = MenuTone;
                BGSource.Play();
                // The pause menu offers retry only while retries remain.
                if (GetComponent<GamePlay_Parameters>().CanRetry())
                {
                    retry_pause.SetActive(true);
                }
                else
                {
                    retry_pause.SetActive(false);
                }
                pausepanel.SetActive(true);
                text_level_title_pause.text = GetComponent<Check_Point_Tracer>().Get_Level_Title();
                Pause = true;
                // Time stops one second later, and only if a pause or result panel is still open
                // then, so resuming within that second leaves time running.
                StartCoroutine("FreezeImmediate");
            }
        }

        if (CrossPlatformInputManager.GetButtonDown("Resume_Pause"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            if (Pause)
            {
                Time.timeScale = 1;
                Pause = false;
            }
            if (pausepanel.activeSelf)
            {
                // Music goes back to the helicopter clip if the enemy helicopter is active,
                // otherwise to the level's background music.
                if (Heli_Enemy.GetComponent<Helicopter_Control>().IsHeliActive())
                {
                    BGSource.clip = heliclip;
                }
                else
                {
                    BGSource.clip = BGmusic;
                }
                BGSource.Play();
                pausepanel.SetActive(false);
            }
        }

        if (CrossPlatformInputManager.GetButtonDown("Music_Pause"))
        {
          GetComponent<GamePlaySoundController>().PlayClickSound();
          if (!IsMuted)
          {
            Music_Pause.GetComponent<Image>().sprite = Mute;
            // -80 dB is the mixer's floor and silences the master group; 0 dB restores unity gain.
            mixer_game.SetFloat("mastervolume", -80.0f);
            IsMuted = true;
          }
          else
          {
            Music_Pause.GetComponent<Image>().sprite = Sfx;
            mixer_game.SetFloat("mastervolume", 0.0f);
            IsMuted = false;
          }

        }

        if (CrossPlatformInputManager.GetButtonDown("Menu"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            // Time.timeScale is global and persists across scene loads, so it is reset here or
            // scene 0 would start frozen.
            if (Pause)
            {
                Time.timeScale = 1;
                Pause = false;
            }
            SceneManager.LoadScene(0);
        }

        if (CrossPlatformInputManager.GetButtonDown("Retry_Pause"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            // At checkpoint 6 the handler returns right after the click sound, so no retry is
            // spent and nothing is reset.
            if(GetComponent<Check_Point_Tracer>().currentcheckpoint == 6)
            {
              return;
            }
            if (Pause)
            {
                BGSource.clip = BGmusic;
                BGSource.Play();
                Time.timeScale = 1;
                Pause = false;
            }

            // Order: spend a retry, clear the current level's collectibles, restore health,
            // deactivate the current level, move back to the last checkpoint, then close the menu.
            // This handler does not call CanRetry; the retry button shown on pausing is what
            // limits it.
            GetComponent<GamePlay_Parameters>().UpdateRetryCount();
            GetComponent<Collecible_Game_Manager>().ResetCollectibles(GetComponent<Check_Point_Tracer>().GetCurrentLevel());
            GetComponent<Check_Point_Tracer>().jack.GetComponent<Joy_Health>().ResetHealth();
            GetComponent<Check_Point_Tracer>().deactivatecurlevel();
            GetComponent<Check_Point_Tracer>().ResetToLastChkPoint();
            pausepanel.SetActive(false);
        }

        if (CrossPlatformInputManager.GetButtonDown("Retry_Fail"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            if (Pause)
            {
              if (Heli_Enemy.GetComponent<Helicopter_Control>().IsHeliActive())
              {
                  BGSource.clip = heliclip;
              }
              else
              {
                  BGSource.clip = BGmusic;
              }
                BGSource.Play();
                Time.timeScale = 1;
                Pause = false;
            }
            // ActivateMsnPassPanel also shows failure on this panel, so retrying closes it and
            // removes its fade, captain image and text.
            if (MisnPasspanel.activeSelf)
            {
              MisnPasspanel.SetActive(false);
              FadeOut();
              captain_image.SetActive(false);
              text_final.SetActive(false);
            }
            GetComponent<GamePlay_Parameters>().UpdateRetryCount();
            // Replays the "Grounded" animator state and restores health; unlike Retry_Pause, this
            // handler resets no collectibles or checkpoints.
            GetComponent<Check_Point_Tracer>().jack.GetComponent<Animator>().Play("Grounded");
            GetComponent<Check_Point_Tracer>().jack.GetComponent<Joy_Health>().ResetHealth();
        }

        if (CrossPlatformInputManager.GetButtonDown("Retry_Pass"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            if (Pause)
            {
                BGSource.clip = BGmusic;
                BGSource.Play();
                Time.timeScale = 1;
                Pause = false;
            }
            // Collectibles are reset for the level before the current one, together with
            // deactivatecurbeforelevel and ResetTo2ndLastChkPoint. For example, if
            // GetCurrentLevel() returns 3, level 2's collectibles are reset.
            GetComponent<Collecible_Game_Manager>().ResetCollectibles(GetComponent<Check_Point_Tracer>().GetCurrentLevel() - 1);
            GetComponent<Check_Point_Tracer>().deactivatecurbeforelevel();
            GetComponent<Check_Point_Tracer>().ResetTo2ndLastChkPoint();
            if (MisnPasspanel.activeSelf)
            {
              MisnPasspanel.SetActive(false);
              FadeOut();
              captain_image.SetActive(false);
              text_final.SetActive(false);
            }
        }

        if (CrossPlatformInputManager.GetButtonDown("Continue_Pass"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            if (Pause)
            {
                BGSource.clip = BGmusic;
                BGSource.Play();
                Time.timeScale = 1;
                Pause = false;
            }
            // The level is advanced first, then the result panel's overlay is removed.
            GetComponent<Check_Point_Tracer>().activatenextlevel();
            if (MisnPasspanel.activeSelf)
            {
              MisnPasspanel.SetActive(false);
              FadeOut();
              captain_image.SetActive(false);
              text_final.SetActive(false);
            }
        }

        if (CrossPlatformInputManager.GetButtonDown("Quit_Comp"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            // Application.Quit is ignored in the editor and only closes a built player.
            Application.Quit();
        }

        if (CrossPlatformInputManager.GetButtonDown("Quit_Pass"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            Application.Quit();
        }

        if (CrossPlatformInputManager.GetButtonDown("Back_Settings"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            // Closing help also clears Pause and restores time, whichever panel set it.
            Activate_Help_Panel(false);
            if (Pause)
            {
                Time.timeScale = 1;
                Pause = false;
            }
        }

        if (CrossPlatformInputManager.GetButtonDown("Help"))
        {
            GetComponent<GamePlaySoundController>().PlayClickSound();
            Activate_Help_Panel(true);
        }

    }

    /// <summary>
    /// Stops time only if one of the four listed panels is open at the moment of the call.
    /// Help_Panel is not checked, so help opened on its own sets Pause but leaves time running.
    /// </summary>
    public void FreezeGame()
    {
        if (MisnPasspanel.activeSelf || pausepanel.activeSelf || MisnFailpanel.activeSelf || Gamecompanel.activeSelf)
            Time.timeScale = 0;
    }


    public void ActivateMsnFailPanel()
    {
        // The guard keeps a second call from re-reading the score or starting another freeze
        // timer.
        if (!MisnFailpanel.activeSelf)
        {
            MisnFailpanel.SetActive(true);
            Score = scoretext.GetComponent<ScoreTextManager>().GetScore();
            Kills = scoretext.GetComponent<ScoreTextManager>().GetKills();
            score_fail.text = Score.ToString();
            kill_fail.text = Kills.ToString();
            StartCoroutine(WaitForDeadAnimation());
        }
    }

    /// <summary>
    /// Sets Pause at once so the resume handlers will restore time, then waits 5 seconds of game
    /// time for the death animation before freezing.
    /// </summary>
    public IEnumerator WaitForDeadAnimation()
    {
        Pause = true;
        yield return new WaitForSeconds(5f);
        FreezeGame();
    }

    /// <summary>
    /// Same as WaitForDeadAnimation with a 1-second delay; used by the pause menu and help.
    /// </summary>
    public IEnumerator FreezeImmediate()
    {
        Pause = true;
        yield return new WaitForSeconds(1.0f);
        FreezeGame();
    }

    /// <summary>
    /// The fade, the final text and the captain image update on every call; the panel contents
    /// below are filled only when the panel is not already open.
    /// </summary>
    public void ActivateMsnPassPanel(int lastlevel, bool pass)
    {
        FadeIn();
        if (pass)
        {
          // On a pass, the bullet and grenade counts are updated and health is restored before the
          // summary shows.
          GetComponent<Game_Manaer>().jack.GetComponent<jack_inventory_mgr>().Update_Bullets_On_Collection();
          GetComponent<Game_Manaer>().jack.GetComponent<jack_inventory_mgr>().Update_Grenades_On_Collection();
          GetComponent<Game_Manaer>().jack.GetComponent<Joy_Health>().ResetHealth();
          text_final.GetComponent<Text>().text = "Congratulations Soldier: You Won";
        }
        else {
            text_final.GetComponent<Text>().text = "Soldier: You Lost";
        }
        captain_image.SetActive(true);
        text_final.SetActive(true);

        if (!MisnPasspanel.activeSelf)
        {
            BGSource.clip = MenuTone;
            BGSource.Play();
            MisnPasspanel.SetActive(true);
            Score = scoretext.GetComponent<ScoreTextManager>().GetScore();
            Kills = scoretext.GetComponent<ScoreTextManager>().GetKills();

            if (pass)
            {
                retry_pass.SetActive(true);
                continue_pass.SetActive(true);
                retry_fail.SetActive(false);
                text_title.text = "Level Completed";

                medal_image.gameObject.SetActive(true);
                // The bonus is lastlevel times 1000, and the medal is bronze for 1–2, silver for
                // 3–4 and gold for 5–6. For example, lastlevel 3 with a score of 2500 gives 5500
                // and silver. Any other value adds nothing and leaves the earlier bonus text and
                // medal sprite.
                switch (lastlevel)
                {
                    case 1:
                        Score += 1000;
                        bonus_text.text = "1000";
                        medal_image.sprite = bronze;
                        break;
                    case 2:
                        Score += 2000;
                        bonus_text.text = "2000";
                        medal_image.sprite = bronze;
                        break;
                    case 3:
                        Score += 3000;
                        bonus_text.text = "3000";
                        medal_image.sprite = silver;
                        break;
                    case 4:
                        Score += 4000;
                        bonus_text.text = "4000";
                        medal_image.sprite = silver;
                        break;
                    case 5:
                        Score += 5000;
                        bonus_text.text = "5000";
                        medal_image.sprite = gold;
                        break;
                    case 6:
                        Score += 6000;
                        bonus_text.text = "6000";
                        medal_image.sprite = gold;
                        break;

                }

                score_pass.text = Score.ToString();
                kill_pass.text = Kills.ToString();
                // The total including the bonus is written back to the ScoreTextManager.
                scoretext.GetComponent<ScoreTextManager>().SetUpdatedScore(Score);

                // GetInt returns 0 when High_Score was never saved, so the first positive score is
                // stored.
                if (Score > PlayerPrefs.GetInt("High_Score"))
                {
                    PlayerPrefs.SetInt("High_Score", Score);
                }
            }
            else
            {
                retry_pass.SetActive(false);
                continue_pass.SetActive(false);
                // Failure reuses this panel: retry is offered only while retries remain, the bonus
                // shows 0 and the medal is hidden.
                if (GetComponent<GamePlay_Parameters>().CanRetry())
                {
                    retry_fail.SetActive(true);
                }
                else
                {
                    retry_fail.SetActive(false);
                }
                text_title.text = "Level Failed";
                score_pass.text = Score.ToString();
                kill_pass.text = Kills.ToString();
                bonus_text.text = "0";
                medal_image.gameObject.SetActive(false);
            }
            // Both outcomes freeze time 5 seconds after the panel opens.
            StartCoroutine(WaitForDeadAnimation());
        }

    }

    public void ActivateGameComPanel()
    {
        // Opens only once; repeated calls start no further freeze timers.
        if (!Gamecompanel.activeSelf)
        {
            Gamecompanel.SetActive(true);

            StartCoroutine(WaitForDeadAnimation());
        }
    }

    public void EndGameWithBlasts()
    {
        StartCoroutine(TriggerBlasts());
    }

    /// <summary>
    /// Four waves, one second apart, each spawning a blast at every point in blastpoints. The first
    /// wave comes after 1 second and the last at about 4, so 3 points give 12 blasts.
    /// </summary>
    public IEnumerator TriggerBlasts()
    {
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < blastpoints.Length; i++)
        {
            Blast(blastpoints[i].position);
        }
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < blastpoints.Length; i++)
        {
            Blast(blastpoints[i].position);
        }
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < blastpoints.Length; i++)
        {
            Blast(blastpoints[i].position);
        }
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < blastpoints.Length; i++)
        {
            Blast(blastpoints[i].position);
        }
    }

    private void Blast(Vector3 pos)
    {
        // Each blast object is destroyed after 2 seconds. The explosion sound starts only when the
        // shared source is idle, so one wave may produce a single sound.
        GameObject blast = Instantiate(BlastPref, pos, Quaternion.identity);
        GetComponent<GamePlaySoundController>().PlayExplosionSound();
        Destroy(blast, 2f);
    }

    /// <summary>
    /// The four fade methods only set Animator triggers on FadeScreen; which transition runs
    /// depends on that Animator's current state.
    /// </summary>
    public void IdleToFadeIn()
    {
        FadeScreen.GetComponent<Animator>().SetTrigger("IFadein");
    }

    public void FadeOut()
    {
        FadeScreen.GetComponent<Animator>().SetTrigger("FIFO");
    }

    public void FadeOutToIdle()
    {
        FadeScreen.GetComponent<Animator>().SetTrigger("FoI");
    }


    public void FadeIn()
    {
        FadeScreen.GetComponent<Animator>().SetTrigger("FOFI");
    }

    /// <summary>
    /// Reuses the pass path with level 6 (bonus 6000, gold medal). The quit, retry and continue
    /// settings after it run last, so they are the final state.
    /// </summary>
    public void ActivateEndGameUI()
    {
      ActivateMsnPassPanel(6,true);
      Quit_Pass.SetActive(true);
      Pass_Retry.SetActive(false);
      Pass_Continue.SetActive(false);
    }

    /// <summary>
    /// Opening freezes time a second later through FreezeImmediate, subject to FreezeGame's panel
    /// check; closing only hides the panel, and Back_Settings does the unpausing.
    /// </summary>
    public void Activate_Help_Panel(bool help)
    {
      if(help)
      {
        if (!Help_Panel.activeSelf)
        {
          Help_Panel.SetActive(true);
          StartCoroutine("FreezeImmediate");
        }
      }
      else
      {
        if(Help_Panel.activeSelf)
        {
          Help_Panel.SetActive(false);
        }
      }
    }

}
