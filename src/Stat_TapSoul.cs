/*
 * Sells up to 500 tap-soul levels for rp. Refresh publishes lv as gm.tap_soul_lv, recounts tap
 * soul when active_counter is set, prices the next purchase from data_rp for the current mode and
 * shows 20 percent per level. LvUp charges rp, adds 1, 10 or 50 levels and persists the level.
 */
using UnityEngine;
using Keiwando.BigInteger;

public class Stat_TapSoul : StatManager {
	int increase_amount;
	BigInteger lvup_cost;
	void Awake()
	{
		gm = GameManager.instance;
		max_lv = 500;
		increase_amount = 20;
		Load(0);
		Refresh();

		// Set after the first Refresh, so Awake's call skips gm.Count_Tap_Soul.
		active_counter = true;
	}
	public override void Refresh()
	{
		gm.tap_soul_lv = lv;
		if (active_counter)
		{
			gm.Count_Tap_Soul();
		}
		lvup_cost = 0;
		if (lv < max_lv)
		{
			switch (gm.ssm.lm)
			{
				case lvup_mod.x1:
					lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_tapsoul_cost);
					break;
				case lvup_mod.x10:
					for (int i = 0; i < 10; i++)
					{
						lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_tapsoul_cost);
					}
					break;
				case lvup_mod.x50:
					for (int i = 0; i < 50; i++)
					{
						lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_tapsoul_cost);
					}
					break;
			}
			gm.nc.Changer(null, lvup_cost, menu.txt_cost);
		}
		menu.txt_head.text = "Lv " + lv + " " + item_name;
		// lv 12 reads "+240%".
		menu.txt_info.text = item_info + " +" + lv * increase_amount + "%";
		if (lv >= max_lv)
		{
			menu.txt_cost.text = "MAX";
		}
	}

	public override void LvUp()
	{
		if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50)
			return;
		// With max_lv 500 in x10 mode, lv 491 and above is refused, while lv 490 can reach exactly
		// 500.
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
