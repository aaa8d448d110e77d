// Replacement for the Keiwando BigInteger library, which NuGet does not serve: the members that
// the game scripts call, handing the work to System.Numerics.BigInteger.
namespace Keiwando.BigInteger
{
	public struct BigInteger
	{
		readonly System.Numerics.BigInteger value;

		BigInteger(System.Numerics.BigInteger value)
		{
			this.value = value;
		}

		public BigInteger(string text)
		{
			value = System.Numerics.BigInteger.Parse(text);
		}

		public BigInteger(int number)
		{
			value = number;
		}

		public static implicit operator BigInteger(int number)
		{
			return new BigInteger(number);
		}

		public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
		public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }
		public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }
		public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.value / b.value); }
		public static bool operator ==(BigInteger a, BigInteger b) { return a.value == b.value; }
		public static bool operator !=(BigInteger a, BigInteger b) { return a.value != b.value; }
		public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }
		public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }
		public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }
		public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }

		public override bool Equals(object other)
		{
			return other is BigInteger number && number.value == value;
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
