/*
 * Checks CountTotalCost: three levels from 100, rising by 10 every two levels, sum 100 + 100 + 110
 * = 310; no levels cost 0.
 */
using UnityEngine;
using Xunit;

public class StatManagerTests
{
	[Fact]
	public void Total_cost_rises_every_increace_point_levels_and_is_zero_without_levels()
	{
		StatManager stat = new GameObject("stat").AddComponent<StatManager>();

		stat.CountTotalCost(100, 10, 3, 2);
		Assert.Equal(310, stat.totalCost);

		stat.CountTotalCost(100, 10, 0, 0);
		Assert.Equal(0, stat.totalCost);
	}
}
