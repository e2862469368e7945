/*
 * Runs a rate-us dialog. The rate button starts a repeating timer that lights the stars one by one
 * and then clears them. StarUp and StarDown stop that animation and light every star up to the
 * given one. RateUsUP and RateUsDown store RateUs = 1 in PlayerPrefs and disable the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUSScript : MonoBehaviour {
    public Image[] Stars;
    public Button Ratebutton;
    public Text RateUsText;
    private int index;

    // Use this for initialization
    private void Start() {
    }

    public void RateUsButtonClick() {
        index = 0;
        // The first fill comes after 0.5 s and then every second; index restarts at 0, so each
        // click starts from the first star.
        InvokeRepeating("FillStar", .5f, 1f);
    }

    // Update is called once per frame
    private void Update() {
    }

    private void FillStar() {
        for (var i = 0; i < Stars.Length; i++) {
            if (index == i) Stars[i].color = Color.yellow;
        }

        // With five stars, calls one to five light stars 0 to 4; the sixth finds index 5 and
        // clears them all, so the cycle repeats every six seconds.
        if (index < Stars.Length)
            index += 1;
        else {
            for (var i = 0; i < Stars.Length; i++) Stars[i].color = Color.white;
            index = 0;
        }
    }

    public void StarUp(int num) {
        CancelInvoke("FillStar");
        for (var i = 0; i < Stars.Length; i++) {
            // num is a zero-based star index, so num 2 lights stars 0, 1 and 2 and leaves the rest
            // white.
            if (num >= i)
                Stars[i].color = Color.yellow;
            else
                Stars[i].color = Color.white;
        }
    }

    public void StarDown(int num) {
        CancelInvoke("FillStar");
        for (var i = 0; i < Stars.Length; i++) {
            if (num >= i)
                Stars[i].color = Color.yellow;
            else
                Stars[i].color = Color.white;
        }
    }

    public void CrossRateUs() {
        CancelInvoke("FillStar");
    }

    public void RateUsUP() {
        // Records the response and dims the label to translucent red before opening the external
        // page.
        PlayerPrefs.SetInt("RateUs", 1);
        Ratebutton.interactable = false;
        RateUsText.color = new Color32(255, 0, 0, 100);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }

    public void RateUsDown() {
        PlayerPrefs.SetInt("RateUs", 1);
        CancelInvoke("FillStar");
        Ratebutton.interactable = false;
        RateUsText.color = new Color32(255, 0, 0, 100);
    }
}
