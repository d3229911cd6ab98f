/*
 * Tracks the explode and mine counts in one shared instance, mirroring each change into its label
 * and button state.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponManager : MonoBehaviour {

	public static WeaponManager instance = null;

	public int explode, mine;

	public Button btnExplode, btnMine;
	public Text txtExplode, txtMine;
	public AudioSource source;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}else if(instance != this)
		{
			Destroy(gameObject); 
		}
	}

	// Use this for initialization
	void Start () {
		int dif = PlayerPrefs.GetInt("Difficulty");
		// Above 1, the counts are fixed to 2 and 3; otherwise the inspector values stay and the
		// labels are not rewritten.
		if(dif > 1)
		{
			explode = 2;
			mine = 3;
			txtExplode.text = explode.ToString();
			txtMine.text = mine.ToString();
		}
	}

	public void DecreaseExplode()
	{
		explode--;
		txtExplode.text = explode.ToString();
		// Running out disables the button and switches to weapon 1 through BulletSwitchManager.
		if(explode <= 0)
		{
			btnExplode.interactable = false;
			BulletSwitchManager.instance.SwitchWeapon(1);
		}
	}

	public void DecreaseMine()
	{
		mine--;
		txtMine.text = mine.ToString();
	}

	public void IncreaseItem(int itemCode)
	{
		// Codes other than 0 and 1 change nothing but still play the sound.
		if(itemCode == 0)
		{
			explode++;
			txtExplode.text = explode.ToString();
			btnExplode.interactable = true;
		}
		if(itemCode == 1)
		{
			mine++;
			txtMine.text = mine.ToString();
			btnMine.interactable = true;
		}

		source.Play();
	}

	public void LockMineButton(bool isLock)
	{
		if(isLock)
		{
			btnMine.interactable = false;
		}else if(mine > 0)
		{
			btnMine.interactable = true;
		}
	}
}
