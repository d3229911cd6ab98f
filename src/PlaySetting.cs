/*
 * Lays out the play-settings panel in pixels from the screen size, records the chosen difficulty
 * in PlayerPrefs, and loads a scene asynchronously. LoadPlay locks all controls and shows a slider
 * that Update fills from the load's progress. LoadTutor only locks the play button and shows no
 * progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlaySetting : MonoBehaviour {
    public Animator anim;
    public RectTransform title, panel, texTransform, dropTransform, tutorial, play, back;
    public GameObject sliderContainer;
    public Button tutorialButton, playButton, BackButton;
    public Dropdown difficultyList;
    private Slider progress;
    private AsyncOperation async;
    private bool updateProgress;
    private float width = Screen.width / 2, height = Screen.width / 10;

    // Use this for initialization
    private void Start() {
        // Sizes use integer division: on a 1920x1080 screen the title is 960x270 and sits at y =
        // -135 - 10 = -145.
        title.sizeDelta = new Vector2(Screen.width / 2, Screen.height / 4);
        title.anchoredPosition = new Vector2(0, -Screen.height / 8 - 10);

        panel.sizeDelta = new Vector2(Screen.width / 2, Screen.height / 8);
        panel.anchoredPosition = new Vector2(Screen.width / 4 + 25, Screen.height / 4);

        texTransform.sizeDelta = new Vector2(Screen.width / 4, Screen.height / 8);
        texTransform.anchoredPosition = new Vector2(-Screen.width / 8, 0);

        dropTransform.sizeDelta = texTransform.sizeDelta;
        dropTransform.anchoredPosition = new Vector2(Screen.width / 8, 0);

        play.sizeDelta = new Vector2(3 * Screen.height / 8, Screen.height / 8);
        play.anchoredPosition = new Vector2(-Screen.height / 4 - 10, Screen.height / 16 + 30);

        tutorial.sizeDelta = play.sizeDelta;
        tutorial.anchoredPosition = new Vector2(-Screen.height / 4 - 10, Screen.height / 4 + 10);

        back.sizeDelta = play.sizeDelta;
        back.anchoredPosition = new Vector2(Screen.height / 4 + 10, Screen.height / 16 + 30);

        // Each time this screen starts, the stored difficulty goes back to 0, whatever an earlier
        // session chose.
        PlayerPrefs.SetInt("Difficulty", 0);
        progress = sliderContainer.GetComponent<Slider>();
    }

    // Update is called once per frame
    private void Update() {
        // async is already set when this runs, because StartCoroutine runs Load up to its first
        // yield before LoadPlay returns.
        if (updateProgress) {
            progress.value = async.progress;
        }
    }

    /// <summary>
    /// Stores the index passed by the caller; WeaponManager later reads it and gives fixed ammo for
    /// values above 1.
    /// </summary>
    public void ChangeDifficulty(int i) {
        PlayerPrefs.SetInt("Difficulty", i);
    }

    public void LoadPlay() {
        updateProgress = true;
        sliderContainer.SetActive(true);
        playButton.interactable = false;
        BackButton.interactable = false;
        difficultyList.interactable = false;
        tutorialButton.interactable = false;
        // The coroutine is started by name so it can be stopped by name; the argument is the
        // build index to load: 1 the play scene, 2 the tutorial.
        StartCoroutine("Load", 1);
    }

    public void LoadTutor() {
        playButton.interactable = false;
        StartCoroutine("Load", 2);
    }

    private IEnumerator Load(int i) {
        // Loads by build index i; with activation allowed, the new scene replaces this one as soon
        // as it is ready.
        async = SceneManager.LoadSceneAsync(i);
        async.allowSceneActivation = true;
        yield return async;
    }

    public void SlideIn() {
        anim.SetTrigger("PlaySlideIn");
    }

    public void SlideOut() {
        anim.SetTrigger("PlaySlideOut");
    }
}
