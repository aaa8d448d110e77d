/*
 * Checks StatValidater.Instance against the example scene's epic sword manager. Each test adds
 * factors to the equip, passive, perk or buff lists, calls OnChangeOrigin to pull in an origin's
 * factors, then has GetValidatedResult or GetValidatedIncrement apply them to a given value.
 * Fresh.Scene runs first so that the singleton holds no factors from an earlier test. A factor
 * stays in effect until its origin is announced again after its list changes.
 */
using System;
using Keiwando.BigInteger;
using Xunit;

public class StatValidaterTests
{
	static StatFactor Factor(string id, StatType stat, OriginSystemType origin, CalculationType calcType, string value)
	{
		return new StatFactor(id, stat, origin, calcType, new NumericOperation().Set(value, calcType));
	}

	[Fact]
	public void An_origin_change_collects_the_origins_factors_and_clears_them_once_gone()
	{
		Scene scene = Fresh.Scene();
		StatValidater validater = StatValidater.Instance;
		scene.esm.equip_factors.Add(Factor("", StatType.Field_Atk, OriginSystemType.EpicSword_EquipSword, CalculationType.AddCalculation, "100"));
		scene.esm.equip_factors.Add(Factor("", StatType.Field_Crit_Dmg, OriginSystemType.EpicSword_EquipSword, CalculationType.AddCalculation, "100"));
		scene.esm.passive_factors.Add(Factor("", StatType.Field_SwordmanShip_Cost, OriginSystemType.EpicSword_Passive, CalculationType.DivideCalculation, "4"));

		validater.OnChangeOrigin(OriginSystemType.EpicSword_EquipSword);
		validater.OnChangeOrigin(OriginSystemType.EpicSword_Passive);

		// Atk 50 plus the equip factor's 100.
		Assert.Equal(new BigInteger(150), validater.GetValidatedResult(StatType.Field_Atk, new BigInteger(50)));
		// The equipped sword gives only its attack factors.
		Assert.Equal(new BigInteger(50), validater.GetValidatedResult(StatType.Field_Crit_Dmg, new BigInteger(50)));
		// The passive divide by 4 turns a cost of 100 into 25.
		Assert.Equal(new BigInteger(25), validater.GetValidatedResult(StatType.Field_SwordmanShip_Cost, new BigInteger(100)));

		scene.esm.passive_factors.Clear();
		// Announcing the origin again with an empty list removes its factors, while the equip
		// origin's attack factor stays.
		validater.OnChangeOrigin(OriginSystemType.EpicSword_Passive);

		Assert.Equal(new BigInteger(100), validater.GetValidatedResult(StatType.Field_SwordmanShip_Cost, new BigInteger(100)));
		Assert.Equal(new BigInteger(150), validater.GetValidatedResult(StatType.Field_Atk, new BigInteger(50)));
	}

	[Fact]
	public void An_origin_change_by_id_replaces_only_that_factor()
	{
		Scene scene = Fresh.Scene();
		StatValidater validater = StatValidater.Instance;
		scene.esm.passive_factors.Add(Factor("a", StatType.Field_Soul_Gain, OriginSystemType.EpicSword_Passive, CalculationType.AddCalculation, "5"));
		scene.esm.passive_factors.Add(Factor("b", StatType.Field_Crit_Dmg, OriginSystemType.EpicSword_Passive, CalculationType.AddCalculation, "7"));
		validater.OnChangeOrigin(OriginSystemType.EpicSword_Passive);

		// Replacing the list entry has no effect until the announcement by id that follows.
		scene.esm.passive_factors[0] = Factor("a", StatType.Field_Soul_Gain, OriginSystemType.EpicSword_Passive, CalculationType.AddCalculation, "10");
		validater.OnChangeOrigin(OriginSystemType.EpicSword_Passive, "a");

		// Factor a now adds 10, so 1 becomes 11, while b still adds 7.
		Assert.Equal(new BigInteger(11), validater.GetValidatedResult(StatType.Field_Soul_Gain, new BigInteger(1)));
		Assert.Equal(new BigInteger(8), validater.GetValidatedResult(StatType.Field_Crit_Dmg, new BigInteger(1)));
		// Perk factors never come one by one.
		Assert.Throws<Exception>(() => validater.OnChangeOrigin(OriginSystemType.EpicSword_EquipSwordPerk, "a"));
	}

	[Fact]
	public void Clearing_a_perk_or_buff_factor_restores_the_counter_it_fed()
	{
		Scene scene = Fresh.Scene();
		StatValidater validater = StatValidater.Instance;
		scene.esm.perk_factors.Add(Factor("", StatType.Field_Atk, OriginSystemType.EpicSword_EquipSwordPerk, CalculationType.AddCalculation, "100"));
		scene.esm.perkHandler.effectTigger.buffHandler.buff_factors.Add(
			Factor("", StatType.Field_Rp_Mult, OriginSystemType.EpicSword_EquipSwordPerkBuff, CalculationType.AddCalculation, "50"));
		validater.OnChangeOrigin(OriginSystemType.EpicSword_EquipSwordPerk);
		validater.OnChangeOrigin(OriginSystemType.EpicSword_EquipSwordPerkBuff);
		// Counting attack adds the perk's 100 to a base of 1, and the buff adds 50 to an rp
		// multiplier of 100.
		scene.gm.Count_Attack_Power();
		Assert.Equal(new BigInteger(101), scene.gm.attack);
		Assert.Equal(new BigInteger(150), scene.gm.rp_mult);

		scene.esm.perk_factors.Clear();
		// No Count_Attack_Power call follows, so the drop back to 1 comes from the origin change
		// itself.
		validater.OnChangeOrigin(OriginSystemType.EpicSword_EquipSwordPerk);

		Assert.Equal(new BigInteger(1), scene.gm.attack);
	}

	[Fact]
	public void Each_number_type_gets_its_own_calculator()
	{
		Scene scene = Fresh.Scene();
		StatValidater validater = StatValidater.Instance;
		scene.esm.passive_factors.Add(Factor("", StatType.Field_Dash_Atk, OriginSystemType.EpicSword_Passive, CalculationType.SubtractCalculation, "3"));
		scene.esm.passive_factors.Add(Factor("", StatType.Field_Mob_Skip_V2, OriginSystemType.EpicSword_Passive, CalculationType.AddCalculation, "2.5"));
		validater.OnChangeOrigin(OriginSystemType.EpicSword_Passive);

		// Dash attack is worked as an int, 10 − 3, and monster skip as a float, 3 + 2.5.
		Assert.Equal(7, validater.GetValidatedResult(StatType.Field_Dash_Atk, 10));
		Assert.Equal(5.5f, validater.GetValidatedResult(StatType.Field_Mob_Skip_V2, 3f));
		// No stat is a ulong, so a ulong comes back as it went in.
		Assert.Equal(7UL, validater.GetValidatedResult(StatType.Field_Crit_Dmg, 7UL));
		// Ogre potion has no factor here, so 9 comes back unchanged.
		Assert.Equal(9, validater.GetValidatedResult(StatType.Field_Ogre_Potion_Eff, 9));
	}

	[Fact]
	public void The_increment_is_what_the_factors_add()
	{
		Scene scene = Fresh.Scene();
		StatValidater validater = StatValidater.Instance;
		// With no factors the increment is 0.
		Assert.Equal(new BigInteger(0), validater.GetValidatedIncrement(StatType.Field_Atk, new BigInteger(50)));

		scene.esm.equip_factors.Add(Factor("", StatType.Field_Atk, OriginSystemType.EpicSword_EquipSword, CalculationType.SubtractCalculation, "3"));
		validater.OnChangeOrigin(OriginSystemType.EpicSword_EquipSword);

		// The increment is the result minus the input: 50 − 3 = 47, and 47 − 50 is −3.
		Assert.Equal(new BigInteger(-3), validater.GetValidatedIncrement(StatType.Field_Atk, new BigInteger(50)));
	}
}
