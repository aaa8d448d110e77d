/*
 * Sells up to 100 levels of the rp multiplier for ruby. Each level adds 20 percent plus 10 more
 * for each level of gm.arti_rpmult. Refresh derives the shown bonus and repeat_time from that.
 * LvUp buys one level and asks the game manager to recount attack power.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stat_RpMult : StatManager {

	public int increase_amount;
	public int base_amount;
	public int repeat_time;
	int lvup_cost;

	void Awake()
	{
		gm = GameManager.instance;

		max_lv = 100;
		increase_amount = 20;
		base_amount = 10;

		gm.Language_Changer(gm.ep.language_data_main_slave_training_name, 2, out item_name);
		gm.Language_Changer(gm.ep.language_data_main_slave_training_info, 2, out item_info);

		Load(0);

		// The artifact refreshes first because this Refresh reads gm.arti_rpmult.lv.
		gm.arti_rpmult.Refresh();
		Refresh();
	}
	public override void Refresh()
	{
		increase_amount = 20 + gm.arti_rpmult.lv * 10;		//유물 lv * 10 % 추 가 Lv당 20%
		
		// With an artifact lv of 2 and lv 3: increase_amount 40, repeat_time 40*3/10 = 12, and the
		// info shows +120%.
		repeat_time = increase_amount * lv / base_amount;
		gm.rp_mult_lv = lv;
		// lv 3 costs 200 + 3*50 = 350 ruby.
		lvup_cost = 200 + (lv * 50);
		menu.txt_cost.text = string.Format("{0}", lvup_cost);
		menu.txt_head.text = "Lv " + lv + " " + item_name;
		menu.txt_info.text = string.Format(item_info + "+{0:N0}%", increase_amount * lv);
		if (lv >= max_lv)
		{
			menu.txt_cost.text = "MAX";
		}
	}

	public override void LvUp()
	{
		if (lv < max_lv && gm.ruby >= lvup_cost)
		{
			gm.ruby -= lvup_cost;
			lv += 1;
			PlayerPrefs.SetInt(savename, lv);
			Refresh();
			gm.Count_Attack_Power();
			Buy_Sound();
		}
	}
}
