/*
 * Keeps the running score in one shared instance and destroys duplicates. Each AddScore rewrites
 * the label, so 10 plus 5 shows "Score 15".
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
    public static ScoreManager instance;
    public Text scoreText;

    [HideInInspector]
    public int score;

    private void Awake() {
        score = 0;
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }
    }

    public void AddScore(int score) {
        this.score += score;
        scoreText.text = "Score " + this.score;
    }
}
