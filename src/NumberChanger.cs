using System;
using UnityEngine.UI;
using Keiwando.BigInteger;

// Writes numbers in short notation.
[Serializable]
public class NumberChanger
{
	public Text txt_nc_result;
	public BigInteger percent_answer;

	public void Changer(string head, BigInteger number, Text txt)
	{
		txt.text = head + Short(number);
	}

	/// <summary>
	/// Below 1000 the number stays as it is; above, its three leading digits take a unit for each
	/// power of 1000: a, b, ... z, aa, ab, ... So 12345 gives 12.3a.
	/// </summary>
	static string Short(BigInteger number)
	{
		string digits = number.ToString();
		if (number < 1000)
			return digits;

		int power = (digits.Length - 1) / 3;
		int whole = digits.Length - power * 3;
		string text = digits.Substring(0, whole);
		if (whole < 3)
			text += "." + digits.Substring(whole, 3 - whole);

		string unit = "";
		for (int k = power; k > 0; k = (k - 1) / 26)
			unit = (char)('a' + (k - 1) % 26) + unit;
		return text + unit;
	}

	// Leaves value * mult * percent / 100 in percent_answer.
	public void Percent_Counter(BigInteger value, int mult, int percent)
	{
		percent_answer = value * mult * percent / 100;
	}
}
