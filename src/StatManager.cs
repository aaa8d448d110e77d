using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class StatManager : MonoBehaviour {

	public bool lastStat;
	public int stat_num;
	public GameObject obj_ui;
	public Menu_Default menu;
	public GameObject obj_locker;

	public int lv;
	public int max_lv;
	public int unlock_lv;
	public ulong stat;
	public int totalCost;
	public string item_name;
	public string item_info;
	public string savename;

	public bool active_counter;	//카운터 실행할 건지 말건지..
	public BigInteger cost_origin;

	public GameManager gm;
	void Awake()
	{
		gm = GameManager.instance;
	}
	public virtual void Setting(){ }

	public virtual void LvUp() { }
	public virtual void Refresh() { }

	/// <summary>
	/// savename must be set before this runs. A missing key is written with default_lv, so the key
	/// always exists afterwards.
	/// </summary>
	public void Load(int default_lv)
	{
		if (PlayerPrefs.HasKey(savename))
		{
			lv = PlayerPrefs.GetInt(savename);
		}
		else
		{
			PlayerPrefs.SetInt(savename, default_lv);
			lv = PlayerPrefs.GetInt(savename);
		}
	}

	public void Buy_Sound()
	{
		gm.Play_SoundEff("Buy");
	}
	public virtual void Countx10() { }

	/// <summary>
	/// Only hides the locker. It never shows it again.
	/// </summary>
	public void Unlock_Check(ref int check_lv, ref int unlock_lv, GameObject obj_locker)
	{
		if (check_lv >= unlock_lv)
		{
			obj_locker.SetActive(false);
		}
	}

	public void LvUp_Cheat()
	{
		// Applies only below max_lv - 1000, so the jump stays under max_lv. This returns only from
		// this method, not from the caller.
		if (gm.cheat.lvup_1k && lv < (max_lv - 1000))
		{
			Debug.Log("LEVEL UP CHEAT 1000");
			lv += 1000;
			PlayerPrefs.SetInt(savename, lv);
			Refresh();
			return;
		}
	}
	/// <summary>
	/// Adds one cost per level, rising by increaseCost every increasePoint levels. With base 100,
	/// increase 10, lv 3 and point 2, this gives 100 + 100 + 110 = 310. The value stays 0 when lv
	/// is 0 or less. increasePoint must be nonzero when lv is above 0.
	/// </summary>
	public void CountTotalCost(int baseCost, int increaseCost, int lv, int increasePoint)
	{
		totalCost = 0;
		if (lv > 0)
		{
			for (int i = 1; i <= lv; i++)
			{
				totalCost += baseCost + increaseCost * ((i - 1) / increasePoint);
			}
		}
	}
}
