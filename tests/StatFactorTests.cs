/*
 * Checks how StatFactor folds its NumericOperation chain in isolation, using Op and Chain to build
 * one operation and one Field_Atk factor. GetValue folds the chain once for each number type it is
 * asked for and keeps that answer. Bad input is refused either when the factor is built or when it
 * folds.
 */
using System;
using Keiwando.BigInteger;
using Xunit;

public class StatFactorTests
{
	static NumericOperation Op(string value, CalculationType calcType)
	{
		return new NumericOperation().Set(value, calcType);
	}

	static StatFactor Chain(params NumericOperation[] numerics)
	{
		return new StatFactor(StatType.Field_Atk, OriginSystemType.EpicSword_Passive, CalculationType.AddCalculation, numerics);
	}

	[Fact]
	public void Folds_left_to_right_in_each_number_type()
	{
		StatFactor factor = Chain(Op("10", CalculationType.DivideCalculation), Op("5", CalculationType.AddCalculation),
			Op("3", CalculationType.SubtractCalculation), Op("8", CalculationType.DivideCalculation));

		// The first operation's value seeds the fold and its own calculation is skipped: 10, + 5 =
		// 15, − 3 = 12, / 8 = 1.5 as a float and 1 as int, ulong and BigInteger.
		Assert.Equal(1, factor.GetValue<int>());
		Assert.Equal(1.5f, factor.GetValue<float>());
		Assert.Equal(1UL, factor.GetValue<ulong>());
		Assert.Equal(new BigInteger(1), factor.GetValue<BigInteger>());

		// BigInteger keeps every digit beyond the long range.
		StatFactor big = Chain(Op("1000000000000000000000", CalculationType.AddCalculation), Op("7", CalculationType.AddCalculation));
		Assert.Equal(new BigInteger("1000000000000000000007"), big.GetValue<BigInteger>());
	}

	[Fact]
	public void Keeps_the_first_answer_of_each_type()
	{
		NumericOperation[] numerics = { Op("2", CalculationType.AddCalculation), Op("3", CalculationType.AddCalculation) };
		StatFactor factor = Chain(numerics);
		Assert.Equal(5, factor.GetValue<int>());

		// The int answer stays 5 after the element changes, while the first float fold reads the
		// new element: 2 + 30 = 32.
		numerics[1] = Op("30", CalculationType.AddCalculation);

		Assert.Equal(5, factor.GetValue<int>());
		Assert.Equal(32f, factor.GetValue<float>());
	}

	[Fact]
	public void Refuses_an_empty_chain_an_unknown_type_and_an_unknown_calculation()
	{
		Exception empty = Assert.Throws<Exception>(() => Chain());
		Assert.Equal("NeedNumericOperationException", empty.Message);

		StatFactor factor = Chain(Op("2", CalculationType.AddCalculation), Op("3", (CalculationType)9));
		// double is refused for its type before any operation runs, even with the bad calculation
		// in the chain.
		Assert.StartsWith("NotMathcedValueType", Assert.Throws<Exception>(() => factor.GetValue<double>()).Message);
		Assert.StartsWith("NotDefinedCalculationException", Assert.Throws<Exception>(() => factor.GetValue<int>()).Message);
		// A failed fold caches nothing, so it fails again.
		Assert.StartsWith("NotDefinedCalculationException", Assert.Throws<Exception>(() => factor.GetValue<int>()).Message);
	}
}
