/*
 * Holds the player's levels and currencies, the sub-managers built inline, and the results of the
 * Count_ methods. Awake publishes the instance and loads every table, so components that read ep
 * or GameManager.instance must wake after it. Each counter builds a base value from levels and
 * sword ability bonuses, then passes it through StatValidater.GetValidatedResult with its stat
 * type and stores the result in the field Screen prints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public string language = "en";	// the column read from the language tables
	public AudioSource audio_eff;

	public BigInteger soul;
	public int ruby;
	public int tap_soul_lv;
	public int swordsmanship_lv;
	public int mob_skip_chance_lv;
	public int rp_mult_lv;

	// Results of the counters.
	public BigInteger attack;
	public BigInteger rp_mult;
	public BigInteger tap_soul;
	public BigInteger soul_atk;
	public float mob_skip_chance;

	public Stat_DropSoul_7 st_drop_soul_7;
	public Stat_DropSoul_8 st_drop_soul_8;
	public Stat_SoulAtkMult st_soul_atk_mult;
	public SwordAbilityManager sam;

	public ExcelParser ep = new ExcelParser();
	public NumberChanger nc = new NumberChanger();
	public SwordStatManager ssm = new SwordStatManager();
	public ResourceManager rm = new ResourceManager();
	public MessageManager mm = new MessageManager();
	public Cheat cheat = new Cheat();
	public InfoPanel info = new InfoPanel();
	public JobKind jobkind_str = new JobKind();
	public HelperManager melee_helper_mgr = new HelperManager();
	public HelperManager range_helper_mgr = new HelperManager();
	public BountyManager bhm = new BountyManager();
	public SwordManager swm = new SwordManager();
	public SkinManager skm = new SkinManager();
	public PerkSuperManager perkSuperMgr = new PerkSuperManager();
	public Artifact arti_slavepower = new Artifact();
	public Artifact arti_rpmult = new Artifact();

	void Awake()
	{
		instance = this;
		ep.Load();
	}

	public void Language_Changer(List<Dictionary<string, string>> data, int num, out string str)
	{
		// Reads row num of the table in the column named by language, so 'en' must be a header of
		// every language table; a missing row or column throws.
		str = data[num][language];
	}

	public void Play_SoundEff(string name)
	{
		audio_eff.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
	}

	public void Close_Buy_Message()
	{
		mm.obj_buy_message.SetActive(false);
	}

	/// <summary>
	/// Also computes rp_mult, which is why PerkHandler sends Field_Rp_Mult here; with artifact
	/// level 1 and rp_mult_lv 3, the base is 100 + 30 * 3 = 190.
	/// </summary>
	public void Count_Attack_Power()
	{
		// With swordsmanship_lv 10, atk_bonus 5 and atk_boost 20, the base is 15 * 120 / 100 = 18,
		// with the division truncating.
		attack = StatValidater.Instance.GetValidatedResult(StatType.Field_Atk,
			(BigInteger)(swordsmanship_lv + sam.atk_bonus) * (100 + sam.atk_boost) / 100);
		// The same bonus a level that Stat_RpMult shows.
		rp_mult = StatValidater.Instance.GetValidatedResult(StatType.Field_Rp_Mult,
			(BigInteger)(100 + (20 + arti_rpmult.lv * 10) * rp_mult_lv));
	}

	public void Count_Tap_Soul()
	{
		// With swordsmanship_lv 10, tap_soul_lv 2 and sam.tap_soul 0, the base is 10 * 140 / 100 =
		// 14.
		tap_soul = StatValidater.Instance.GetValidatedResult(StatType.Field_Soul_Gain,
			(BigInteger)swordsmanship_lv * (100 + tap_soul_lv * 20 + sam.tap_soul) / 100);
	}

	public void Count_SoulAtk()
	{
		// Reads attack, so Count_Attack_Power must run first for a current result; with attack 18
		// and no bonuses, the base stays 18.
		BigInteger bonus = st_soul_atk_mult.increase_amount * st_soul_atk_mult.repeat_count;
		soul_atk = StatValidater.Instance.GetValidatedResult(StatType.Field_SoulAtk_Dmg,
			attack * (bonus + 100 + sam.soul_atk) / 100);
	}

	public void Count_Monster_Skip_Chance()
	{
		// 1% a level.
		mob_skip_chance = StatValidater.Instance.GetValidatedResult(StatType.Field_Mob_Skip_V2, (float)mob_skip_chance_lv);
	}
}

[Serializable]
public class ResourceManager
{
	public BigInteger rp;
}

[Serializable]
public class Cheat
{
	public bool lvup_1k;
}

[Serializable]
public class InfoPanel
{
	public Text info_swordsmanship_lv;
}

[Serializable]
public class JobKind
{
	public JobItem[] item;
}

[Serializable]
public class JobItem
{
	public int lv;
}

[Serializable]
public class HelperManager
{
	public Helper[] helper;
}

[Serializable]
public class Helper
{
	public int grade;
	public int global_skill;
}

[Serializable]
public class BountyManager
{
	public BadgeStore store = new BadgeStore();
}

[Serializable]
public class BadgeStore
{
	public Badge[] badge;
}

[Serializable]
public class Badge
{
	public int badge_lv;
}

[Serializable]
public class SwordManager
{
	public int ego_sword_lv;
}

[Serializable]
public class SkinManager
{
	public Sprite[] skin;
}

// An artifact whose level is saved under savename.
[Serializable]
public class Artifact
{
	public string savename;
	public int lv;

	public void Refresh()
	{
		// A key never saved gives level 0, and lv changes only when Refresh runs.
		lv = PlayerPrefs.GetInt(savename);
	}
}

public enum EPerkType
{
	Global
}

[Serializable]
public class PerkSuperManager
{
	public Perk[] perk;

	Perk Find(EPerkType type, int id)
	{
		return Array.Find(perk, p => p.type == type && p.id == id);
	}

	public bool IsPerkActive(EPerkType type, int id)
	{
		Perk found = Find(type, id);
		// False both for a perk that is not listed and for one that is listed but inactive.
		return found != null && found.active;
	}

	public T GetAmount<T>(EPerkType type, int id)
	{
		// Find gives null for an unlisted perk, which fails here; the float converts with rounding
		// to nearest even, so an amount of 10.5 read as int gives 10.
		return (T)Convert.ChangeType(Find(type, id).amount, typeof(T));
	}
}

[Serializable]
public class Perk
{
	public EPerkType type;
	public int id;
	public bool active;
	public float amount;
}
