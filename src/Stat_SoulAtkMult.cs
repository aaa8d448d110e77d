/*
 * Sells up to 10000 levels of the soul-attack multiplier for rp. Refresh builds repeat_count from
 * lv and scales it by the level 2 badge stat and the third range helper's skill when these are
 * active. It then asks for a soul-attack recount, prices the next purchase by mode and shows
 * increase_amount times repeat_count as the bonus.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_SoulAtkMult : StatManager
{

	public BigInteger repeat_count;
	public int total_amount;
	public int increase_amount;
	BigInteger lvup_cost;

	void Awake()
	{
		gm = GameManager.instance;

		max_lv = 10000;
		increase_amount = 10;
		repeat_count = new BigInteger("0");
		Load(0);
		Refresh();

		// This is set only after the first Refresh, so loading skips the gm.Count_SoulAtk recount.
		active_counter = true;
	}
	public override void Refresh()
	{
		repeat_count = lv;

		if(gm.bhm.store.badge[2].badge_lv > 0)
		{
			repeat_count *= gm.ep.data_bounty[gm.bhm.store.badge[2].badge_lv].bounty_badge_stat_2;
		}

		// Scales by 1 plus global_skill / 100, only once that helper has a grade above 0.
		if (gm.range_helper_mgr.helper[2].grade > 0) repeat_count *= 1 + (gm.range_helper_mgr.helper[2].global_skill / 100);
		if (active_counter)
		{
			gm.Count_SoulAtk();
		}
		lvup_cost = 0;
		if (lv < max_lv)
		{
			switch (gm.ssm.lm)
			{
				case lvup_mod.x1:
					lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_soulatk_cost);
					break;
				case lvup_mod.x10:
					for (int i = 0; i < 10; i++)
					{
						lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_soulatk_cost);
					}
					break;
				case lvup_mod.x50:
					for (int i = 0; i < 50; i++)
					{
						lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_soulatk_cost);
					}
					break;
			}
			gm.nc.Changer(null, lvup_cost, menu.txt_cost);
		}
		menu.txt_head.text = "Lv " + lv + " " + item_name;
		// The product is formatted into the shared nc text field, and that text is then copied
		// into the info line.
		gm.nc.Changer(null, increase_amount * repeat_count, gm.nc.txt_nc_result);
		menu.txt_info.text = string.Format(item_info + " +{0}%", gm.nc.txt_nc_result.text);

		if (lv >= max_lv)
		{
			menu.txt_cost.text = "MAX";
		}
	}

	public override void LvUp()
	{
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
