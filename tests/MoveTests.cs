using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MoveTests
{
	[Fact]
	public void AxesPushThePlayerUntilTheTownIsDead()
	{
		var scene = new Scene();
		scene.Run("right");
		scene.Run("right up");
		var body = Player.Instance.RigidBody;
		Assert.True(body.velocity.x > 0 && body.velocity.y > 0);
		Assert.True(Player.Instance.transform.position.x > 0);

		SingletonBehavior<TownManager>.Instance.CurrentHealth = 0;
		var velocity = body.velocity;
		scene.Run("right");
		Assert.Equal(velocity, body.velocity);
	}
}
