/*
 * On the first run, detected by the absence of hasPlayed, seeds all nine top-score keys with 0 so
 * the score screen has values to show. The other methods drive fade triggers or quit through
 * AdManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour {
    public Animator anim;
    public Button button1, button2, button3;

    // Use this for initialization
    private void Start() {
        if (!PlayerPrefs.HasKey("hasPlayed")) {
            PlayerPrefs.SetInt("hasPlayed", 1);
            PlayerPrefs.SetInt("easyScore1", 0);
            PlayerPrefs.SetInt("easyScore2", 0);
            PlayerPrefs.SetInt("easyScore3", 0);
            PlayerPrefs.SetInt("norScore1", 0);
            PlayerPrefs.SetInt("norScore2", 0);
            PlayerPrefs.SetInt("norScore3", 0);
            PlayerPrefs.SetInt("hardScore1", 0);
            PlayerPrefs.SetInt("hardScore2", 0);
            PlayerPrefs.SetInt("hardScore3", 0);
        }
    }

    public void FadeOut() {
        anim.SetTrigger("FadeOut");
    }

    public void FadeIn() {
        anim.SetTrigger("FadeIn");
    }

    public void Quit() {
        // Same sequence as the pause menu's Exit.
        PlayerPrefs.SetInt("time", 2);
        AdManager.instance.ShowInterstitial(3);
    }
}
