/*
 * Reads comma-separated text assets from Data/ through Resources and keys each row's cells by the
 * header line. For the typed tables it then copies each cell into the public field of the same
 * name. Load fills five typed tables and five language tables, and it runs from GameManager.Awake.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// Loads the game's tables from Resources/Data/*.csv. A table's row n is its level or entry n.
[Serializable]
public class ExcelParser
{
	public List<RpData> data_rp;
	public List<SoulData> data_soul;
	public List<JobData> data_job;
	public List<BountyData> data_bounty;
	public List<SwordAbilityData> data_sword_ability;

	// Language tables: a row an entry, a column a language.
	public List<Dictionary<string, string>> language_data_main_slave_training_name;
	public List<Dictionary<string, string>> language_data_main_slave_training_info;
	public List<Dictionary<string, string>> ld_sword_stat_dropsoul_name;
	public List<Dictionary<string, string>> ld_sword_ability_name;
	public List<Dictionary<string, string>> ld_sword_ability_info;

	public void Load()
	{
		data_rp = Parse<RpData>("data_rp");
		data_soul = Parse<SoulData>("data_soul");
		data_job = Parse<JobData>("data_job");
		data_bounty = Parse<BountyData>("data_bounty");
		data_sword_ability = Parse<SwordAbilityData>("data_sword_ability");

		language_data_main_slave_training_name = Read("language_data_main_slave_training_name");
		language_data_main_slave_training_info = Read("language_data_main_slave_training_info");
		ld_sword_stat_dropsoul_name = Read("ld_sword_stat_dropsoul_name");
		ld_sword_ability_name = Read("ld_sword_ability_name");
		ld_sword_ability_info = Read("ld_sword_ability_info");
	}

	// Each row maps the header's column names to its cells.
	static List<Dictionary<string, string>> Read(string name)
	{
		// Carriage returns are dropped so CRLF files split the same way, and blank lines are
		// skipped; a missing asset gives null and throws here.
		string[] lines = Resources.Load<TextAsset>("Data/" + name).text.Replace("\r", "")
			.Split('\n', StringSplitOptions.RemoveEmptyEntries);
		string[] header = lines[0].Split(',');
		List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
		for (int i = 1; i < lines.Length; i++)
		{
			// Cells split on every comma with no quoting, so a cell must not contain one; a row
			// with fewer cells than the header throws.
			string[] cells = lines[i].Split(',');
			Dictionary<string, string> row = new Dictionary<string, string>();
			for (int c = 0; c < header.Length; c++)
				row[header[c]] = cells[c];
			rows.Add(row);
		}
		return rows;
	}

	// Fills each field from the column of the same name; an array's values are split by spaces.
	static List<T> Parse<T>(string name) where T : new()
	{
		List<T> rows = new List<T>();
		foreach (Dictionary<string, string> cells in Read(name))
		{
			T row = new T();
			foreach (FieldInfo field in typeof(T).GetFields())
			{
				// Every public field needs a column of its name, or this throws
				// KeyNotFoundException; extra columns are ignored.
				string cell = cells[field.Name];
				if (field.FieldType == typeof(int[]))
					field.SetValue(row, Array.ConvertAll(cell.Split(' '), int.Parse));
				else
					field.SetValue(row, Convert.ChangeType(cell, field.FieldType, CultureInfo.InvariantCulture));
			}
			rows.Add(row);
		}
		return rows;
	}
}

public class RpData
{
	public string rp_tapsoul_cost;
	public string rp_soulatk_cost;
	public string rp_dropsoul_2_cost;
	public ulong rp_dropsoul_2;
}

public class SoulData
{
	public string sword_lvup_cost;
}

public class JobData
{
	public int job_str_3;
}

public class BountyData
{
	public int bounty_badge_stat_2;
}

public class SwordAbilityData
{
	public int[] ability;
}
