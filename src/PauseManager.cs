/*
 * Toggles the pause panel on Escape through Animator triggers. Resume restores normal time, while
 * StopTime, Replay, MainMenu and Exit are public entry points; the last three each hand a code to
 * AdManager.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {
    public Animator anim;
    private bool isPaused;

    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (!isPaused) {
                anim.SetTrigger("Expand");
                isPaused = true;
            }
            else if (isPaused) {
                Resume();
            }
        }
    }

    public void Resume() {
        anim.SetTrigger("Shrink");
        isPaused = false;
        // Pausing on Escape never zeroes timeScale here; in this class only StopTime does that.
        Time.timeScale = 1;
    }

    public void StopTime() {
        Time.timeScale = 0;
    }

    public void Replay() {
        AdManager.instance.ShowInterstitial(1);
    }

    public void MainMenu() {
        AdManager.instance.ShowInterstitial(2);
    }

    public void Exit() {
        PlayerPrefs.SetInt("time", 2);
        AdManager.instance.ShowInterstitial(3);
    }
}
