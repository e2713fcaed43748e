/*
 * Xunit tests that drive a Scene through text commands such as moves, fire, weapon keys, waits and
 * trigger enters. They then check the Player and TownManager singletons, scene objects and the
 * sound events recorded in AkSoundEngine.Posted. The tests run one at a time because they all read
 * and change the same static instances and event log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
	/// <summary>
	/// Gives the names of the posted sound events in posting order; the world tests use it as well.
	/// </summary>
	internal static string[] Events()
	{
		return AkSoundEngine.Posted.Select(e => e.Key).ToArray();
	}

	[Fact]
	public void AxesPushThePlayerUntilTheTownIsDead()
	{
		var scene = new Scene();
		scene.Run("right");
		scene.Run("right up");
		var body = Player.Instance.RigidBody;
		Assert.True(body.velocity.x > 0 && body.velocity.y > 0);
		Assert.True(Player.Instance.transform.position.x > 0);

		// A dead town freezes the player: the velocity stays as it was and fire posts no swing.
		TownManager.Instance.CurrentHealth = 0;
		var velocity = body.velocity;
		scene.Run("right fire");
		Assert.Equal(velocity, body.velocity);
		Assert.DoesNotContain("Fist_Swing", Events());

		TownManager.Instance.CurrentHealth = 100;
		// A dead player freezes movement in the same way, even while the town is alive.
		Player.Instance.CurrentHealth = 0;
		scene.Run("right");
		Assert.Equal(velocity, body.velocity);
	}

	[Fact]
	public void PlayerFacesTheCursor()
	{
		var scene = new Scene();
		scene.Run("aim 1000 700");
		Assert.Equal(45, Player.Instance.RigidBody.rotation, 1);
	}

	[Fact]
	public void KeysEquipOnlyUnlockedSlots()
	{
		var scene = new Scene();
		// Slot 2 starts locked, so its key leaves the fists equipped and plays no switch sound.
		scene.Run("2");
		Assert.True(scene.Find("Fists").activeSelf);
		Assert.DoesNotContain("Switch_Driver", Events());

		Player.Instance.WeaponStatus[2] = true;
		scene.Run("2");
		Assert.Equal(new[] { false, true, false }, new[] { "Fists", "Driver", "Hammer" }.Select(n => scene.Find(n).activeSelf));
		Assert.Contains("Switch_Driver", Events());
	}

	[Fact]
	public void ChainedFistsTakeTurnsAndASwingBreaksAWorldJoint()
	{
		var scene = new Scene();
		scene.Run("fire");
		var left = scene.Find("LeftFist").GetComponent<ThrustWeapon>();
		Assert.Equal(BaseWeapon.SwingMode.Swing, left.CurrentMode);
		// Assert.Single with a value checks that Fist_Swing appears exactly once, whatever else
		// was posted.
		Assert.Single(Events(), "Fist_Swing");
		scene.Run("wait 10");
		Assert.True(left.GetComponent<Rigidbody2D>().velocity.magnitude > 0);

		// The fist, still moving ten frames into its swing, hits the pump and breaks its joint.
		scene.Run("hit Pump");
		Assert.True(scene.Find("Pump").GetComponent<WorldJoint2D>().IsBroken);
		scene.Run("fire");
		// Each posted event carries the object that posted it, so the two swings show the fists
		// taking turns, left first.
		Assert.Equal(new[] { "LeftFist", "RightFist" }, AkSoundEngine.Posted.Where(e => e.Key == "Fist_Swing").Select(e => e.Value.name));
	}

	[Fact]
	public void CooldownBlocksAPress()
	{
		var scene = new Scene();
		Player.Instance.WeaponStatus[3] = true;
		scene.Run("3");
		scene.Run("fire");
		// This second press falls inside the hammer's cooldown and plays nothing; twelve frames
		// later a press swings again.
		scene.Run("fire");
		Assert.Single(Events(), "Hammer_Swing");
		scene.Run("wait 12");
		scene.Run("fire");
		Assert.Equal(2, Events().Count(e => e == "Hammer_Swing"));
	}

	[Fact]
	public void HealingSpendsAHealthItem()
	{
		var scene = new Scene();
		// At full health with no items, healing changes nothing.
		scene.Run("heal");
		Assert.Equal(100, Player.Instance.CurrentHealth);

		Player.Instance.CurrentHealth = 90;
		scene.Run("touch Medkit");
		scene.Run("heal");
		Assert.Equal(100, Player.Instance.CurrentHealth);
		// The medkit gave one health item; healing from 90 spends it and ends at 100.
		Assert.Equal(0, Player.Instance.Inventory.ItemQuantities[(int)ItemType.Health]);
		Assert.Single(Events(), "Heal_Self");
	}

	[Fact]
	public void DeathFadesOutAndRespawnsOnceAtTheSpawnPoint()
	{
		var scene = new Scene();
		var player = Player.Instance;
		var fade = scene.Find("Fader").GetComponent<CanvasGroup>();
		scene.Run("wait 1");
		player.CurrentHealth = 0;
		scene.Run("wait 1");
		Assert.Same(player.DeadSprite, player.MainRenderer.sprite);
		// Setting health again while dead must not start a second death.
		player.CurrentHealth = -5;
		scene.Run("wait 59");
		// Sixty frames after dying the fade is half way, so a full fade-out takes about 120
		// frames; the 61 more frames below pass its end.
		Assert.Equal(0.5f, fade.alpha, 2);

		scene.Run("wait 61");
		Assert.Equal(new Vector3(-4, 2), player.transform.position);
		Assert.Equal(new Vector3(-4, 2, -10), scene.Find("Camera").transform.position);
		Assert.Equal(100, player.CurrentHealth);
		scene.Run("wait 31");
		Assert.Equal(0, fade.alpha);
		// The fade back in is done within 31 frames, and the death cost the town 10 of its 100
		// health.
		Assert.Equal(90, TownManager.Instance.CurrentHealth);
	}

	[Fact]
	public void SmogHurtsInsideUntilEveryCriticalJointIsGone()
	{
		var scene = new Scene();
		var warning = scene.Find("SmogWarning");
		scene.Run("enter Smog");
		Assert.True(warning.activeSelf);
		scene.Run("wait 60");
		// Sixty frames in the smog take 5 health, to one decimal place.
		Assert.Equal(95, Player.Instance.CurrentHealth, 1);
		scene.Run("exit Smog");
		Assert.False(warning.activeSelf);

		// A second critical joint keeps the smog up after the pump's joint breaks; once it is
		// destroyed, one frame clears both the smog and its warning.
		var other = new GameObject("OtherPump");
		other.AddComponent<Rigidbody2D>();
		other.AddComponent<CriticalWorldJoint>();
		scene.Run("enter Smog");
		scene.Find("Pump").GetComponent<WorldJoint2D>().NotifyImpulse(new Vector2(100, 0));
		Assert.True(scene.Find("Smog").activeSelf);
		Object.Destroy(other);
		scene.Run("wait 1");
		Assert.False(scene.Find("Smog").activeSelf);
		Assert.False(warning.activeSelf);
	}
}
