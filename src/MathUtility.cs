public static class MathUtility
{
	/// <summary>
	/// A modulo that is never negative, so Mod(-1, 4) is 3.
	/// </summary>
	public static int Mod(int value, int divisor)
	{
		return (value % divisor + divisor) % divisor;
	}
}
