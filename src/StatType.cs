// Stats that a StatFactor can change. Each member needs a case in StatValidater.GetNumTypeOfStat.
public enum StatType
{
	Pvp_Atk,
	Field_Atk,
	Field_Crit_Chance,
	Field_Crit_Dmg,
	Field_SoulAtk_Gauge_Charge,
	Field_SoulAtk_Dmg,
	Field_AtkSpd_Potion_Time,
	Field_Speed_Potion_Time,
	Field_Ogre_Potion_Time,
	Field_Ogre_Potion_Eff,
	Field_Rebirth_Swordsmanship_Lv,
	Field_SwordmanShip_Cost,
	Field_Swordsmanship_Dmg,
	Field_Drop_Soul_X10_Chance,
	Field_Drop_Soul_X10_Mult,
	Field_Soul_Gain,
	Field_Dash_Atk,
	Field_Dash_Crit_Chance,
	Field_Rp_Mult,
	Field_Mob_Skip_V2,
	Field_Stage_Jump_Chance,
	Field_Bigsword_Cool,
	Field_Food_Dash_Time,
	Field_Bigsword_Dmg,
	Field_Soulstrike_Cool,
	Field_Soulstrike_Dmg,
	Field_Slashcut_Cool,
	Field_Slashcut_Dmg,
	Field_Sonic_Cool,
	Field_Sonic_Dmg,
	Field_Mob_Hp_Decrease,
	Field_Timestop_Cool,
	Field_Timestop_Runtime,
	Field_Buff_Rush_Cool,
	Field_Buff_Rush_Time,
	Field_AtkSkill_Double
}

// The system that a StatFactor comes from.
public enum OriginSystemType
{
	EpicSword_EquipSword,
	EpicSword_Passive,
	EpicSword_EquipSwordPerk,
	EpicSword_EquipSwordPerkBuff
}

public enum CalculationType
{
	AddCalculation,
	SubtractCalculation,
	DivideCalculation
}

// The number type of a stat, and so of its calculator.
public enum NumberDataType
{
	Int,
	Ulong,
	Float,
	BigInteger
}
