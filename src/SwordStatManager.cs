using System;

public enum lvup_mod
{
	x1,
	x10,
	x50
}

// The buy mode of the RP stat rows.
[Serializable]
public class SwordStatManager
{
	public lvup_mod lm;
	public StatManager[] stat_rp;	// the RP rows besides drop soul
	public StatManager[] stat_drop_soul;	// entry k is drop soul k + 1; rows not in the scene stay null

	// The x1/x10/x50 button: 0, 1 or 2. Each row's cost follows the new mode.
	public void Change_Lvup_Mod(int mod)
	{
		lm = (lvup_mod)mod;
		foreach (StatManager stat in stat_rp)
			stat.Refresh();
		foreach (StatManager stat in stat_drop_soul)
		{
			if (stat != null)
				stat.Refresh();
		}
	}
}
