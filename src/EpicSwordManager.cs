using System.Collections.Generic;
using UnityEngine;

// Keeps the stat factors of the equipped epic sword, its passives, its perks and their buffs, for
// StatValidater to collect.
public class EpicSwordManager : MonoBehaviour
{
	public static EpicSwordManager instance;

	public List<StatFactor> equip_factors = new List<StatFactor>();
	public List<StatFactor> passive_factors = new List<StatFactor>();
	public List<StatFactor> perk_factors = new List<StatFactor>();
	public PerkHandler perkHandler = new PerkHandler();

	void Awake()
	{
		instance = this;
	}

	// The equipped sword's factor for the stat, or null.
	public StatFactor ExportCurSwordEquipStatFactor(StatType statType)
	{
		return equip_factors.Find(factor => factor.GetStatType() == statType);
	}

	public StatFactor ExportSwordPassiveStatFactor(string id)
	{
		return passive_factors.Find(factor => factor.GetUniqueId() == id);
	}

	public List<StatFactor> ExportSwordPassiveStatFactors()
	{
		return new List<StatFactor>(passive_factors);
	}

	public List<StatFactor> ExportPerkStatFactor()
	{
		return new List<StatFactor>(perk_factors);
	}
}

public class PerkHandler
{
	public PerkEffectTrigger effectTigger = new PerkEffectTrigger();

	// Reruns the GameManager counter that the stat feeds.
	public void CountPerkRelatedStat(StatType statType)
	{
		GameManager gm = GameManager.instance;
		switch (statType)
		{
			case StatType.Field_Atk:
			case StatType.Pvp_Atk:
			case StatType.Field_Rp_Mult:
				gm.Count_Attack_Power();
				break;
			case StatType.Field_Soul_Gain:
				gm.Count_Tap_Soul();
				break;
			case StatType.Field_SoulAtk_Dmg:
				gm.Count_SoulAtk();
				break;
			case StatType.Field_Mob_Skip_V2:
				gm.Count_Monster_Skip_Chance();
				break;
		}
	}
}

public class PerkEffectTrigger
{
	public BuffHandler buffHandler = new BuffHandler();
}

public class BuffHandler
{
	public List<StatFactor> buff_factors = new List<StatFactor>();

	public List<StatFactor> ExportStatFactors()
	{
		return new List<StatFactor>(buff_factors);
	}
}
