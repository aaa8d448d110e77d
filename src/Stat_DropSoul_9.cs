/*
 * Runs a drop-soul stat that can bind its own UI from a prefab instance. Setting fills the menu
 * text fields and the locker from obj_ui's children. Awake loads the level, refreshes and labels
 * the locker. Refresh computes cost and display from data_rp. LvUp charges rp for the current mode
 * and persists the new level.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_DropSoul_9 : StatManager
{

	public ulong amount_origin;
	public ulong amount;
	public int increase_amount;
	BigInteger lvup_cost;
	BigInteger increase_cost;

	[HideInInspector] public string str_unlock;
	public Text txt_locker;

	void Awake()
	{
		gm = GameManager.instance;

		max_lv = 10000;
		increase_amount = 10;

		// Cost multiplier for this stat, applied to each data_rp cost row summed in Refresh.
		increase_cost = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");

		Load(0);
		Refresh();

		gm.Language_Changer(gm.ep.ld_sword_stat_dropsoul_name, stat_num - 2, out str_unlock);
		txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
	}
	public override void Setting()
	{
		// Binding goes by child position: child 1 is the heading, child 2 the info, child 3's
		// child 1 the cost and child 4 the locker with its text at child 0. Reordering the prefab
		// breaks this.
		menu.txt_head = obj_ui.transform.GetChild(1).GetComponent<Text>();
		menu.txt_info = obj_ui.transform.GetChild(2).GetComponent<Text>();
		menu.txt_cost = obj_ui.transform.GetChild(3).GetChild(1).GetComponent<Text>();
		obj_locker = obj_ui.transform.GetChild(4).gameObject;
		txt_locker = obj_ui.transform.GetChild(4).GetChild(0).GetComponent<Text>();
	}
	public override void Refresh()
	{
		// Unlocks the stat_drop_soul entry at stat_num by hiding its locker when lv is at least
		// its unlock_lv.
		Unlock_Check(ref lv, ref gm.ssm.stat_drop_soul[stat_num].unlock_lv, gm.ssm.stat_drop_soul[stat_num].obj_locker);
		amount_origin = gm.ep.data_rp[lv].rp_dropsoul_2;
		amount = amount_origin / (ulong)increase_amount;
		lvup_cost = 0;
		if (lv < max_lv)
		{
			switch (gm.ssm.lm)
			{
				case lvup_mod.x1:
					// An x1 cost for lv 5 is the row 5 cost times increase_cost. The x10 loop
					// instead sums rows 5 to 14.
					lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_dropsoul_2_cost) * increase_cost;
					break;
				case lvup_mod.x10:
					for (int i = 0; i < 10; i++)
					{
						lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
					}
					break;
				case lvup_mod.x50:
					for (int i = 0; i < 50; i++)
					{
						lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
					}
					break;
			}
			gm.nc.Changer(null, lvup_cost, menu.txt_cost);
		}
		menu.txt_head.text = "Lv " + lv + " " + item_name;
		menu.txt_info.text = string.Format(item_info + " +{0:N0}%", amount_origin);
		if (lv >= max_lv)
		{
			menu.txt_cost.text = "MAX";
		}
	}

	public override void LvUp()
	{
		// Applies the cheat bonus first, and then the normal purchase can still run in the same
		// call.
		LvUp_Cheat();
		if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50)
			return;
		if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10)
			return;

		if (lv < max_lv && gm.rm.rp >= lvup_cost)
		{
			gm.rm.rp -= lvup_cost;
			switch (gm.ssm.lm)
			{
				case lvup_mod.x1:
					lv += 1;
					break;
				case lvup_mod.x10:
					if (lv + 10 <= max_lv)
						lv += 10;
					break;
				case lvup_mod.x50:
					if (lv + 50 <= max_lv)
						lv += 50;
					break;
			}
			PlayerPrefs.SetInt(savename, lv);
			Refresh();
			Buy_Sound();
		}
	}
}
