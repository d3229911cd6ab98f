using Ads;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdManager : MonoBehaviour {
    public static AdManager instance;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }
    }

    // Shows an interstitial, then goes on: 1 replays the play scene, 2 opens the main menu, 3 quits.
    public void ShowInterstitial(int next) {
        Interstitial.Show(() => {
            if (next == 3) {
                Application.Quit();
            }
            else {
                SceneManager.LoadScene(next == 1 ? 1 : 0);
            }
        });
    }
}
