/*
 * Drives the example scene by text commands and checks the rendered screen lines and GameManager
 * counters after each step. Each test starts from Fresh.Scene, which wipes PlayerPrefs, seeds any
 * saved levels and drops the StatValidater singleton, so prices and levels begin at fresh-save
 * values. Run executes its commands in order and returns the screen once, after the last one.
 * Values set by "set" and "factor" stay on the scene until changed or cleared. The last test
 * instead starts the example twice as a separate dotnet process, to check that levels saved by one
 * run load in the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using Keiwando.BigInteger;
using UnityEngine;
using Xunit;

// One test a job, through the scene that the example builds.
public class JobTests
{
	[Fact]
	public void Swordsmanship_spends_soul_at_the_shown_cost_less_the_discounts()
	{
		Scene scene = Fresh.Scene();
		Assert.Contains("Stat_Swordsmanship: Lv 1 Swordsmanship |  | Lv +1 20 |", scene.Screen());

		// Lv 2 costs 20, so 1000 soul leaves 980.
		scene.Run("set soul 1000", "Stat_Swordsmanship.LvUp");
		Assert.Equal(new BigInteger(980), scene.gm.soul);

		// 30 + 40 + ... + 130 buys levels 3 to 13; the 100 left is short of 140.
		string screen = scene.Run("Stat_Swordsmanship.LvUp_Max", "Stat_Swordsmanship.LvUp");
		Assert.Contains("Stat_Swordsmanship: Lv 13 Swordsmanship |  | Lv +1 140 |", screen);
		Assert.Contains("highest swordsmanship Lv 13", screen);
		Assert.Equal(new BigInteger(100), scene.gm.soul);

		// 10% each from the job, the melee helper and the perk.
		screen = scene.Run("set jobkind_str.item.3.lv 2", "set melee_helper_mgr.helper.1.grade 1",
			"set melee_helper_mgr.helper.1.global_skill 10", "set perkSuperMgr.perk.0.active true", "Stat_Swordsmanship.Refresh");
		// 140 less 30% is 98, so the three 10% discounts add up rather than compound; 140 × 0.9³
		// would give about 102.
		Assert.Contains("Lv +1 98 |", screen);
	}

	[Fact]
	public void Rp_rows_buy_one_ten_or_fifty_levels_by_mode()
	{
		Scene scene = Fresh.Scene();
		// Tap Soul's first level costs 10 rp, which the balance check below subtracts.
		string screen = scene.Run("set rm.rp 100000", "Stat_TapSoul.LvUp");
		Assert.Contains("Stat_TapSoul: Lv 1 Tap Soul | Soul a tap +20% | 20 |", screen);

		// The next ten rows: 20 + 30 + ... + 110.
		screen = scene.Run("ssm.Change_Lvup_Mod 1");
		// Mode 1 shows the price of ten levels but buys nothing until the next LvUp.
		Assert.Contains("Stat_TapSoul: Lv 1 Tap Soul | Soul a tap +20% | 650 |", screen);
		screen = scene.Run("Stat_TapSoul.LvUp");
		// Each level adds 20%, so Lv 11 shows +220%.
		Assert.Contains("Stat_TapSoul: Lv 11 Tap Soul | Soul a tap +220% |", screen);
		Assert.Equal(new BigInteger(100000 - 10 - 650), scene.gm.rm.rp);

		// The badge at level 2 triples the levels and the ranged helper doubles them.
		screen = scene.Run("ssm.Change_Lvup_Mod 2", "Stat_SoulAtkMult.LvUp", "set bhm.store.badge.2.badge_lv 2",
			"set range_helper_mgr.helper.2.grade 1", "set range_helper_mgr.helper.2.global_skill 150", "Stat_SoulAtkMult.Refresh");
		// Mode 2 lifts Soul Attack from Lv 0 to 50 in one buy; the badge and helper settings reach
		// the screen through the Refresh command run after them.
		Assert.Contains("Stat_SoulAtkMult: Lv 50 Soul Attack | Soul attack damage +3.00a% |", screen);
	}

	[Fact]
	public void A_bulk_buy_past_max_does_nothing()
	{
		// With Lv 460 saved, a fifty-level buy would pass the max; the test expects neither the
		// level nor the rp to change, rather than a partial buy.
		Scene scene = Fresh.Scene(("tap_soul", 460));
		scene.Run("set rm.rp 1000000", "ssm.Change_Lvup_Mod 2", "Stat_TapSoul.LvUp");

		Assert.Equal(460, scene.gm.tap_soul_lv);
		Assert.Equal(new BigInteger(1000000), scene.gm.rm.rp);
	}

	[Fact]
	public void Drop_soul_rows_open_the_next_rows_locker()
	{
		Scene scene = Fresh.Scene();
		string screen = scene.Screen();
		// Each Drop Soul row's locker names the row before it and Lv 5 as the level that opens it.
		Assert.Contains("Stat_DropSoul_7: Lv 0 Drop Soul 7 | Soul dropped +0% | 1.00ad | locker shown: Drop Soul 6 Lv 5", screen);
		// Bound by Setting().
		Assert.Contains("Stat_DropSoul_9: Lv 0 Drop Soul 9 | Soul dropped +0% | 1.00ap | locker shown: Drop Soul 8 Lv 5", screen);

		// 10^72 rp, written out as 1 and 72 zeros, pays for Drop Soul 6's first level.
		screen = scene.Run("set rm.rp 1" + new string('0', 72), "Stat_DropSoul_6.LvUp");
		Assert.Contains("Stat_DropSoul_6: Lv 1 Drop Soul 6 | Soul dropped +10% | 2.00x |", screen);

		// The cheat makes each LvUp add 1000 levels, so Lv 1 becomes 1001, past the Lv 5 that
		// opens Drop Soul 7.
		screen = scene.Run("set cheat.lvup_1k true", "Stat_DropSoul_6.LvUp");
		Assert.Contains("Stat_DropSoul_6: Lv 1001 ", screen);
		Assert.Contains("Stat_DropSoul_7: Lv 0 Drop Soul 7 | Soul dropped +0% | 1.00ad | locker hidden", screen);
		// Drop Soul 8's locker stays shown because Drop Soul 7 is still at Lv 0.
		Assert.Contains("Stat_DropSoul_8: Lv 0 Drop Soul 8 | Soul dropped +0% | 1.00aj | locker shown", screen);

		screen = scene.Run("Stat_DropSoul_7.LvUp", "Stat_DropSoul_8.LvUp", "Stat_DropSoul_9.LvUp");
		// With the cheat still on, each buy goes from 0 to 1000, and 1000 levels at 10% each show
		// +10,000%.
		Assert.Contains("Stat_DropSoul_9: Lv 1000 Drop Soul 9 | Soul dropped +10,000% | 1.00aq | locker hidden", screen);
		// Once Drop Soul 9 is bought, the StatManager row's locker is hidden as well.
		Assert.Contains("StatManager:  |  |  | locker hidden", screen);
	}

	[Fact]
	public void Monster_skip_is_bought_through_the_dialog_until_max()
	{
		// Lv 48 saved leaves two levels before the Lv 50 cap that the MAX label marks.
		Scene scene = Fresh.Scene(("mob_skip", 48));
		string screen = scene.Run("set ruby 3000", "Stat_MobSkip.Open_Buy_Msg");
		Assert.Contains("buy dialog: Monster Skip for 1,300 Icon/ruby [Icon/player_stat_mob_skip]", screen);

		// Confirming pays 1300 ruby, raises the level and reopens the dialog at the next price, 25
		// higher.
		screen = scene.Run("confirm");
		Assert.Contains("Stat_MobSkip: Lv 49 Monster Skip | Chance to skip a monster 49% | 1325 |", screen);
		Assert.Contains("buy dialog: Monster Skip for 1,325 ", screen);

		screen = scene.Run("confirm");
		Assert.Contains("Stat_MobSkip: Lv 50 Monster Skip | Chance to skip a monster 50% | MAX |", screen);
		Assert.DoesNotContain("buy dialog", screen);
		Assert.Equal(3000 - 1300 - 1325, scene.gm.ruby);
		// The skip chance is 1% a level, so Lv 50 gives 50.
		Assert.Equal(50f, scene.gm.mob_skip_chance);
	}

	[Fact]
	public void Rp_multiplier_bonus_a_level_rises_with_the_saved_artifact()
	{
		Scene scene = Fresh.Scene(("arti_rpmult", 2));
		string screen = scene.Run("set ruby 1000", "Stat_RpMult.LvUp");

		Assert.Contains("Stat_RpMult: Lv 1 RP Multiplier | RP gained +40% | 250 |", screen);
		// Lv 1 cost 200 ruby, and the shown 250 is the next level's price; rp_mult is 100 plus the
		// 40.
		Assert.Equal(800, scene.gm.ruby);
		Assert.Equal(new BigInteger(140), scene.gm.rp_mult);
	}

	[Fact]
	public void Sword_ability_panel_follows_the_epic_sword_level()
	{
		Scene scene = Fresh.Scene();
		string screen = scene.Run("set swm.ego_sword_lv 23", "SwordAbilityManager.Refresh");

		Assert.Contains("sword ability panel 200x250", screen);
		Assert.Contains("  Lv 1 Attack Boost: Attack +25% [Icon/sword_stat_atk_mult]", screen);
		// Attack Bonus +10 and Attack Boost +25 feed the attack check below, where 25 / 10 is
		// integer division: 11 × 102 / 100 truncates to 11.
		Assert.Contains("  Lv 1 Attack Bonus: Attack +10 [Icon/player_stat_swordsmanship]", screen);
		Assert.Contains("  Lv 1 Tap Soul: Soul a tap +20% [Icon/sword_stat_tap_soul]", screen);
		Assert.Contains("  Lv 0 Drop Soul: Soul dropped +0% [Icon/sword_stat_drop_soul]", screen);
		// (1 + 10 attack bonus) * (100 + 25 / 10) / 100
		Assert.Equal(new BigInteger(11), scene.gm.attack);
	}

	[Fact]
	public void Epic_sword_factors_change_the_cost_and_counters_until_cleared()
	{
		Scene scene = Fresh.Scene();
		// A factor command gives an origin, a stat, a calculation and a value, plus an optional
		// id; dividing the cost by 2 turns 20 into 10, and adding 100 to attack turns 1 into 101.
		string screen = scene.Run("factor EpicSword_Passive Field_SwordmanShip_Cost DivideCalculation 2 id=half",
			"factor EpicSword_EquipSword Field_Atk AddCalculation 100", "Stat_Swordsmanship.Refresh");
		Assert.Contains("Stat_Swordsmanship: Lv 1 Swordsmanship |  | Lv +1 10 |", screen);
		Assert.Equal(new BigInteger(101), scene.gm.attack);

		// Clearing each origin drops its factors, so cost and attack return to fresh-save values
		// with no other reset.
		screen = scene.Run("clear EpicSword_Passive", "clear EpicSword_EquipSword", "Stat_Swordsmanship.Refresh");
		Assert.Contains("Stat_Swordsmanship: Lv 1 Swordsmanship |  | Lv +1 20 |", screen);
		Assert.Equal(new BigInteger(1), scene.gm.attack);
	}

	[Fact]
	public void Levels_come_back_when_the_example_runs_again()
	{
		// Clears the save that both child runs read and write, so the first run starts from
		// level-one values.
		PlayerPrefs.DeleteAll();
		// The first run buys Tap Soul once and takes Swordsmanship from Lv 1 to 3, then exits.
		RunExample("set rm.rp 1000", "Stat_TapSoul.LvUp", "set soul 1000", "Stat_Swordsmanship.LvUp", "Stat_Swordsmanship.LvUp");

		// The second run sends no commands, so its output reflects the loaded save alone.
		string screen = RunExample();
		// Deleted before the asserts so that a failing assert still leaves no levels behind for
		// later tests.
		PlayerPrefs.DeleteAll();

		Assert.StartsWith("Stat_Swordsmanship: Lv 3 ", screen);
		Assert.Contains("Stat_TapSoul: Lv 1 ", screen);
		Assert.Contains("Stat_SoulAtkMult: Lv 0 ", screen);
		Assert.Contains("highest swordsmanship Lv 3", screen);
	}

	/// <summary>
	/// Starts Example.dll from the test output folder under dotnet, writes each command as one
	/// input line and returns everything the child printed.
	/// </summary>
	static string RunExample(params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true
		};
		using (Process process = Process.Start(start))
		{
			// Stderr is drained in the background so that a full error pipe cannot stall the child
			// while stdout is read to the end.
			process.BeginErrorReadLine();
			foreach (string command in commands)
				process.StandardInput.WriteLine(command);
			// Closing input ends the command list, and ReadToEnd returns once the child closes its
			// output.
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}
}
