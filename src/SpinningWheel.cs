/*
 * Runs a free gift wheel and three cooldown timers, all kept in PlayerPrefs. The flow is that
 * FreeGiftButton opens the wheel panel, SpinButton starts a spin and ClaimReward pays out, returns
 * to the gift panel and stamps the claim time. TimeCheck compares the stored times with now,
 * re-enabling buttons whose cooldown has passed or showing a countdown.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic; 
using System;
public class SpinningWheel : MonoBehaviour
{
    public GameObject spinWheelPanel;
    public Text rewardLabel;
    public Text timerLabel;
    public Text StaticTimerLabel;
    public Text VideoTimerLabel;
	 public Text pausePanelCoins;

    public GameObject freeGiftPanel;
    public GameObject closeBtn;
    public GameObject videoWarning;
    public Button videoButton;
	public Button staticButton;
    public Button freeGiftButton;
    public Button spinButton;
    public Button claimRewardButton;

    public RectTransform wheel;
	public AudioSource clickSound;
    private int reward;
    private float timer = 3f;
    private float spinAmount;

    public bool spin;
    public bool stopSpin;
	public bool giveinaam;
    public bool isWarning;
    private float value;

    void Start()
	{
        // On the first run the CLICKABLE flag is set to 1, and PEHLIDAFA marks that this has
        // happened.
        if (PlayerPrefs.GetInt("PEHLIDAFA") != 1)
        {
            PlayerPrefs.SetInt("CLICKABLE", 1);
            PlayerPrefs.SetInt("PEHLIDAFA", 1);
        }
        isWarning = false;
    }
		
	void Update()
	{
	}
		
	public void FreeGiftButton()
	{
		spinWheelPanel.SetActive(true);
		freeGiftPanel.SetActive(false);
	}
	
	public void SpinButton()
	{
		spin = true;
		// The integer overload excludes the upper bound, so spinAmount is 5, 6, 7, 8 or 9.
		spinAmount = UnityEngine.Random.Range(5, 10); 
		spinButton.interactable = false;
if(closeBtn != null)
{
			closeBtn.SetActive (false);
		}
         
    }

	public void ClaimReward()
	{
		spinWheelPanel.SetActive(false);
		freeGiftPanel.SetActive(true);
        // The claim time is saved with Convert.ToString and read back with Convert.ToDateTime, so
        // both calls use the current culture's date format.
        PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + reward);
   
                        claimRewardButton.interactable = false;
                        spinButton.interactable = true;
			 PlayerPrefs.SetInt("CLICKABLE", 0);
			string dt = Convert.ToString (DateTime.Now);
				PlayerPrefs.SetString ("HELLO",dt);
                        freeGiftButton.interactable = false;
		 
		if (pausePanelCoins) {
			pausePanelCoins.text = "$ " + PlayerPrefs.GetInt ("Currency").ToString ();
		}
	}

    public void TimeCheck()
    {

        if (PlayerPrefs.HasKey("HELLO"))
        {
            DateTime oldDate = Convert.ToDateTime(PlayerPrefs.GetString("HELLO"));
            DateTime newDate = DateTime.Now;

            TimeSpan difference = newDate.Subtract(oldDate);
           
            
            // The cooldown is 12 hours. The countdown is not zero-padded; for example, after
            // 3h20m15s it shows "8 : 39 : 44".
            if (difference.TotalHours >= 12)
            {
                freeGiftButton.interactable = true;
                timerLabel.text = "Free Spin!!";

            }
            else
            {
                // Below the cooldown the button is left as it was, since this method only ever
                // enables buttons.
                timerLabel.text = (11 - difference.Hours) + " : " + (59 - difference.Minutes) + " : " + (59 - difference.Seconds);

            }
        }
        else
        {
            // A missing key means no claim has been made yet, so the button is enabled at once.
            freeGiftButton.interactable = true;
        }

        if (PlayerPrefs.HasKey("STATICTIME"))
        {
            DateTime oldDate = Convert.ToDateTime(PlayerPrefs.GetString("STATICTIME"));
            DateTime newDate = DateTime.Now;

            TimeSpan difference = newDate.Subtract(oldDate);


            // The cooldown is 2 minutes; for example, after 1m10s the label shows "00 : 0 : 49".
            if (difference.TotalMinutes >= 2)
            {
                staticButton.interactable = true;
                StaticTimerLabel.text = "AD for $50!";

            }
            else
            {
                StaticTimerLabel.text = "00" + " : " + (1 - difference.Minutes) + " : " + (59 - difference.Seconds);

            }
        }
        else
        {
            staticButton.interactable = true;
        }

        if (PlayerPrefs.HasKey("VIDEOTIME"))
        {
            DateTime oldDate = Convert.ToDateTime(PlayerPrefs.GetString("VIDEOTIME"));
            DateTime newDate = DateTime.Now;

            TimeSpan difference = newDate.Subtract(oldDate);


            // The cooldown is 5 minutes, and the label counts down from 4 : 59 in the same way.
            if (difference.TotalMinutes >= 5)
            {
                videoButton.interactable = true;
                VideoTimerLabel.text = "VIDEO AD for $500!";

            }
            else
            {
                VideoTimerLabel.text = "00" + " : " + (4 - difference.Minutes) + " : " + (59 - difference.Seconds);

            }
        }
        else
        {
            videoButton.interactable = true;
        }
    }

	public void ViewStaticAD()
	{
		playClickSound ();
	}
	public void ViewVideoAd()
	{
		playClickSound ();
     
    }
	/// <summary>
	/// Hides the video warning after 2 seconds of real time and clears isWarning so the warning can
	/// be shown again.
	/// </summary>
	IEnumerator closeVideoWarning()
    {
        yield return new WaitForSecondsRealtime(2f);
        videoWarning.SetActive(false);
        isWarning = false;
    }

	public void closeSpinPanel()
	{
		playClickSound ();
		spinWheelPanel.SetActive(false);
		freeGiftPanel.SetActive(true);
	}
	void playClickSound()
	{
		clickSound.Play ();
	}
    
}
