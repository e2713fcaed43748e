/// <summary>
/// A 32 bit int that can also be positive or negative infinity.
/// </summary>
public struct PeriodicInt
{
	private int m_value;
	/// <summary>
	/// 1 for positive infinity, -1 for negative infinity, 0 for a finite value.
	/// </summary>
	private sbyte m_infinity;

	public static readonly PeriodicInt PositiveInfinity = new PeriodicInt { m_infinity = 1 };
	public static readonly PeriodicInt NegativeInfinity = new PeriodicInt { m_infinity = -1 };

	public bool IsPositiveInfinity
	{
		get { return m_infinity > 0; }
	}

	public bool IsNegativeInfinity
	{
		get { return m_infinity < 0; }
	}

	public static explicit operator PeriodicInt(int value)
	{
		return new PeriodicInt { m_value = value };
	}

	public static explicit operator int(PeriodicInt value)
	{
		return value.m_value;
	}
}
