using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MoveTests
{
	[Fact]
	public void AxesPushThePlayerUntilTheTownIsDead()
	{
		Engine.Clear();
		var scene = new GameObject("Scene");
		scene.SetActive(false);
		scene.AddComponent<Camera>().orthographic = true;
		var town = scene.AddComponent<TownManager>();
		var go = new GameObject("Player");
		go.transform.SetParent(scene.transform);
		var body = go.AddComponent<Rigidbody2D>();
		var player = go.AddComponent<Player>();
		player.Weapons = new GameObject[2];
		player.MainRenderer = go.AddComponent<SpriteRenderer>();
		go.AddComponent<Mover>();
		scene.SetActive(true);

		Input.SetAxis("Horizontal", 1);
		Engine.Frame(1 / 60f);
		Assert.True(body.velocity.x > 0);
		Assert.True(go.transform.position.x > 0);

		town.CurrentHealth = 0;
		var velocity = body.velocity;
		Input.SetAxis("Horizontal", 1);
		Engine.Frame(1 / 60f);
		Assert.Equal(velocity, body.velocity);
	}
}
