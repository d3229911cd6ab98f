/*
 * Shows the saved top three scores for one difficulty at a time, reading them from PlayerPrefs
 * into the four text slots. Next cycles Easy, Normal, Hard and back, using mode to remember which
 * page is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScreen : MonoBehaviour {
    public Animator anim;
    public RectTransform next, back;
    /// <summary>
    /// Needs at least four entries: index 0 is the heading and 1 to 3 are the ranked scores.
    /// </summary>
    public Text[] text;
    private int mode;

    // Use this for initialization
    private void Start() {
        next.sizeDelta = new Vector2(Screen.height / 8, Screen.height / 8);
        next.anchoredPosition = new Vector2(-Screen.height / 16 - 25, 0);

        back.sizeDelta = new Vector2(3 * Screen.height / 8, Screen.height / 8);
        back.anchoredPosition = new Vector2(Screen.height / 4 + 10, Screen.height / 16 + 30);
    }

    public void SlideIn() {
        anim.SetTrigger("SlideIn");
    }

    public void SlideOut() {
        anim.SetTrigger("SlideOut");
    }

    public void Easy() {
        mode = 0;
        text[0].text = "Easy mode";
        // A missing key reads as 0, the same value StartScreen writes on the first run.
        text[1].text = "1st : Score " + PlayerPrefs.GetInt("easyScore1");
        text[2].text = "2nd : Score " + PlayerPrefs.GetInt("easyScore2");
        text[3].text = "3rd : Score " + PlayerPrefs.GetInt("easyScore3");
    }

    public void Normal() {
        mode = 1;
        text[0].text = "Normal mode";
        text[1].text = "1st : Score " + PlayerPrefs.GetInt("norScore1");
        text[2].text = "2nd : Score " + PlayerPrefs.GetInt("norScore2");
        text[3].text = "3rd : Score " + PlayerPrefs.GetInt("norScore3");
    }

    public void Hard() {
        mode = 2;
        text[0].text = "Hard mode";
        text[1].text = "1st : Score " + PlayerPrefs.GetInt("hardScore1");
        text[2].text = "2nd : Score " + PlayerPrefs.GetInt("hardScore2");
        text[3].text = "3rd : Score " + PlayerPrefs.GetInt("hardScore3");
    }

    public void Next() {
        // mode starts at 0, so calling Next before any page method shows Normal.
        if (mode == 0) {
            Normal();
        }
        else if (mode == 1) {
            Hard();
        }
        else {
            Easy();
        }
    }
}
