/*
 * Sells up to 15000 swordsmanship levels for soul. It also keeps the highest level reached under
 * its own save key. Count_Cost prices the next level from gm.ep.data_soul, applies a discount
 * built from job, helper and perk bonuses, then passes the result through StatValidater. LvUp buys
 * one level, and LvUp_Max keeps buying while soul lasts, repricing after each level.
 */
using UnityEngine;
using Keiwando.BigInteger;
using UnityEngine.UI;

public class Stat_Swordsmanship : StatManager
{
	public GameObject obj_buy_max;

	public int sword_lv_amount;
	public int highest_lv;
	public string highest_lv_savename;

	string lvup_cost_name;
	public BigInteger lvup_cost;
	BigInteger max_lvup_cost;

	int num;
	public string added_cost;
	void Awake()
	{
		gm = GameManager.instance;
		max_lv = 15000;
		sword_lv_amount = 10;

		// Digit string appended to the table cost text in one level band of Count_Cost, which
		// multiplies that cost by a power of ten.
		added_cost = "0000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";

		highest_lv_savename = "highest_swordsmanship_lv";


		gm.Language_Changer(gm.ep.language_data_main_slave_training_name, 0, out item_name);
		gm.Language_Changer(gm.ep.language_data_main_slave_training_info, 0, out item_info);

		// Load_Data must run before Refresh, which reads lv and the highest-level key.
		Load_Data();
		Refresh();

		active_counter = true;
	}

	public void Load_Data()
	{
		// Unlike the other stats, a new save starts at level 1, and the highest level also
		// defaults to 1.
		Load(1);
		if (!PlayerPrefs.HasKey(highest_lv_savename))
			PlayerPrefs.SetInt(highest_lv_savename, 1);

		highest_lv = PlayerPrefs.GetInt(highest_lv_savename);
	}

	public override void Refresh()
	{
		gm.swordsmanship_lv = lv;
		Count_Cost();

		gm.nc.Changer("Lv +1\n", lvup_cost, menu.txt_cost);
		menu.txt_head.text = "Lv " + lv + " " + item_name;

		// highest_lv only rises, so it keeps its peak if lv is later lower.
		if(lv > PlayerPrefs.GetInt(highest_lv_savename))
		{
			PlayerPrefs.SetInt(highest_lv_savename, lv);
			highest_lv = PlayerPrefs.GetInt(highest_lv_savename);
		}

		gm.info.info_swordsmanship_lv.text = string.Format("{0:N0}", highest_lv);

		if (lv >= max_lv)
		{
			menu.txt_cost.text = "MAX";
		}
		// This is skipped during Awake, where active_counter is still false.
		if (active_counter)
		{
			gm.arti_slavepower.Refresh();
			gm.Count_Attack_Power();
			gm.Count_Tap_Soul();
		}
	}
	public override void LvUp()
	{
		if (lv < max_lv && gm.soul >= lvup_cost)
		{
			gm.soul -= lvup_cost;
			lv += 1;
			PlayerPrefs.SetInt(savename, lv);
			Refresh();
			// Turning obj_buy_max off and on again disables and re-enables that object after each
			// single purchase.
			obj_buy_max.SetActive(false);
			obj_buy_max.SetActive(true);
			Buy_Sound();
		}

	}
	public void LvUp_Max()
	{
		obj_buy_max.SetActive(false);
		if (lv < max_lv)
		{
			num = 1;
			// Each pass pays the current cost and then reprices for the new lv. Saving and Refresh
			// happen once after the loop ends.
			while (gm.soul >= lvup_cost && lv < max_lv)
			{
				num++;
				gm.soul -= lvup_cost;
				lv += 1;
				Count_Cost();
			}
			PlayerPrefs.SetInt(savename, lv);
			Refresh();
			Buy_Sound();
		}
	}
	void Count_Cost()
	{
		// Levels 4001 to 4999 take the appended-digit cost, for example lv 4500. Levels up to 4000
		// and from 5000 up use the table string as it is.
		if (lv <= 4000 || 5000 <= lv)
		{
			lvup_cost_name = gm.ep.data_soul[lv].sword_lvup_cost;
			lvup_cost = new BigInteger(lvup_cost_name);
		}
		else
		{
			lvup_cost_name = gm.ep.data_soul[lv].sword_lvup_cost;
			lvup_cost = new BigInteger(lvup_cost_name + added_cost);
		}

		int atk_soul = 0;
		if (gm.jobkind_str.item[3].lv > 0)
			atk_soul += gm.ep.data_job[gm.jobkind_str.item[3].lv].job_str_3;
			
		if (gm.melee_helper_mgr.helper[1].grade > 0) atk_soul += gm.melee_helper_mgr.helper[1].global_skill;
		if (gm.perkSuperMgr.IsPerkActive(EPerkType.Global, 4))
		{
			atk_soul += gm.perkSuperMgr.GetAmount<int>(EPerkType.Global, 4);
		}

		// With no bonus sources, atk_soul stays 0 and the cost is not reduced.
		if (atk_soul > 0)
		{
			// The amount Percent_Counter computes from atk_soul is left in gm.nc.percent_answer
			// and subtracted here.
			gm.nc.Percent_Counter(lvup_cost, 1, atk_soul);
			lvup_cost -= gm.nc.percent_answer;
		}
		lvup_cost = StatValidater.Instance.GetValidatedResult(StatType.Field_SwordmanShip_Cost, lvup_cost);
	}
}
