using Xunit;

public class UtilityTests
{
	[Fact]
	public void ArraySearchFindsElementsByValue()
	{
		Assert.True(new[] { 1, 2, 3 }.Contains(2));
		Assert.Equal(1, new[] { "a", "b" }.IndexOf(new string('b', 1)));
		Assert.Equal(-1, new[] { 1, 2, 3 }.IndexOf(4));
	}
}
