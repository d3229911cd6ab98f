/*
 * Walks the player through the tutorial as a fixed sequence of messages. Every Tap advances step,
 * which picks the text and side effects, while StopTutor1, FirstShot and MineTutor change the text
 * only when step matches their stage. Tap is called from outside, for example by Note1 on a player
 * trigger and by Note2 on destruction. Step 1 blinks the aim image until a drag or the next step
 * stops it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {

    public RectTransform textPanel;
    public Text text;
    public Image aimImage;
    public GameObject test;
    public GameObject button;
    /// <summary>
    /// Each Tap moves it one forward and the text depends on its value.
    /// </summary>
    private int step = 0;
    // Use this for initialization
	void Start () {
        textPanel.sizeDelta = new Vector2((Screen.width/2), (Screen.height/3));
        text.text = "Welcome to Cannon Tower.\n In this tutorial you will learn the basic of this game.\n Tap on this to continue.";
        button.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.height / 8, Screen.height / 8);
        button.GetComponent<RectTransform>().anchoredPosition = new Vector2(-Screen.height / 16, 0);
    }
	
	/// <summary>
	/// Steps past 6 match no branch, so further taps only grow the counter.
	/// </summary>
	public void Tap() {
        step += 1;
        if (step == 1)
        {
            text.text = "Drag around the bottom-left area";
            StartCoroutine("BlurRotate");
        }
        if (step == 2)
        {
            text.text = "Now try lay down some mines .\n Tap on the yeallow band that just appear.";
            // Leaving step 1 ends the blinking, as a drag does.
            StopCoroutine("BlurRotate");
            Color color = aimImage.color;
            color.a = 1;
            aimImage.color = color;
        }
        if (step == 3)
        {
            text.text = "This is a swordman.\n In Normal and Hard mode they can often block attacks from bullet with shield. \n Kill them with bomb and mines.";
            test.SetActive(true);
        }
        if (step == 4)
        {
            text.text = "Tap to continue.";
        }
        if (step == 5)
        {
            text.text = "Rotate the cannon again, then hold still, aim line will appear.\n In Easy mode it begins at 10 degree or less, Normal at 0. There is no aim line in Hard.\nTap to continue.";
        }
        if (step == 6)
        {
            text.text = "You swipe on the circle at bottom right to choose weapon. Their available number is shown nearby. \n The end.";
            // Stores difficulty 1 for the next scene; WeaponManager gives fixed ammo only for
            // values above 1.
            PlayerPrefs.SetInt("Difficulty", 1);
            button.SetActive(true);
        }
    }

    /// <summary>
    /// Lowers alpha by 0.1 ten times, 0.05 s apart, then raises it the same way, forever. From full
    /// opacity that runs 1 to 0 and back in about one second.
    /// </summary>
    IEnumerator BlurRotate()
    {
        Color color = aimImage.color;
        while (true)
        {
            for (int i = 10; i > 0; i--)
            {
                yield return new WaitForSeconds(0.05f);
                color.a -= 0.1f;
                aimImage.color = color;
            }

            for (int i = 10; i > 0; i--)
            {
                yield return new WaitForSeconds(0.05f);
                color.a += 0.1f;
                aimImage.color = color;
            }
        }
    }

    public void StopTutor1()
    {
        if(step == 1)
        {
            // StopCoroutine with a string stops only coroutines started under the same string
            // name, which is how Tap starts this one.
            StopCoroutine("BlurRotate");
            Color color = aimImage.color;
            color.a = 1;
            aimImage.color = color;
            text.text = "You will see that the cannon will rotate accordingly.\n Releash to fire.";
        }
    }

    public void FirstShot()
    {
        if(step == 1)
        {
            text.text = "Tap on this to continue.";
        }
    }

    public void MineTutor()
    {
        if(step == 2)
        {
            text.text = "When your soldier is laying mine, he is vulnerable. \n Time when to lay down a mine carefully.";
        }
    }

    public void LoadScene()
    {
        // Build index 1, the same scene PlaySetting.LoadPlay loads.
        SceneManager.LoadScene(1);
    }
}
