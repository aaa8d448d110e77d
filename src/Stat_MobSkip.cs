/*
 * Sells up to 50 levels of the monster-skip chance for ruby. Refresh publishes lv as
 * gm.mob_skip_chance_lv, sets the cost to 100 + 25 per level and asks the game manager to recount
 * the skip chance. LvUp buys one level when ruby suffices and then reopens the buy message with
 * itself as the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Stat_MobSkip : StatManager {

	float increase_amount;
	int lvup_cost;

	void Awake()
	{
		gm = GameManager.instance;

		max_lv = 50;
		increase_amount = 1f;

		gm.Language_Changer(gm.ep.language_data_main_slave_training_name, 4, out item_name);
		gm.Language_Changer(gm.ep.language_data_main_slave_training_info, 4, out item_info);

		Load(0);
		Refresh();
	}
	public override void Refresh()
	{
		gm.mob_skip_chance_lv = lv;
		// Linear price: lv 4 costs 100 + 4*25 = 200 ruby.
		lvup_cost = 100 + (lv * 25);
		menu.txt_cost.text = string.Format("{0}", lvup_cost);
		menu.txt_head.text = "Lv " + lv + " " + item_name;
		// The level itself is shown as the percent, so lv 7 reads "7%".
		menu.txt_info.text = item_info + gm.mob_skip_chance_lv + "%";
		if (lv >= max_lv)
		{
			menu.txt_cost.text = "MAX";
		}
		gm.Count_Monster_Skip_Chance();
	}
	public override void LvUp()
	{
		if (lv < max_lv)
		{
			if (gm.ruby >= lvup_cost)
			{
				gm.ruby -= lvup_cost;
				lv += 1;
				PlayerPrefs.SetInt(savename, lv);
				Refresh();
				Buy_Sound();
			}
			// This runs whether or not the purchase succeeded, keeping the dialog open or closing
			// it once max_lv is reached.
			Open_Buy_Msg();
		}

	}
	public void Open_Buy_Msg()
	{
		if (lv < max_lv)
		{
			gm.mm.Open_Buy_Message(buy_message_type.upgrade, "player_stat_mob_skip", item_name,
				"ruby", lvup_cost, LvUp);
		}
		else
		{
			gm.Close_Buy_Message();
		}
	}
}
