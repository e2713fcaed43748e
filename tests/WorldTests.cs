/*
 * Scene tests for pickups, breakable joints, camera following, background tiling, fading,
 * footsteps, sound events, the tutorial prompt and colour mirroring. They check scene objects,
 * Player.Instance and the event names from PlayerTests.Events. MirrorColor is built on new objects
 * with its private fields filled by reflection, and AssertCovered checks tiling by sampling points
 * over the view.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void FreePickupsAreCollectedByThePlayerOrAnIdleWeapon()
	{
		var scene = new Scene();
		var quantities = Player.Instance.Inventory.ItemQuantities;
		// The crate is still held by its joint, so touching it takes nothing.
		scene.Run("touch Crate");
		Assert.NotNull(scene.Find("Crate"));
		Assert.Equal(0, quantities[(int)ItemType.Health]);

		// A hit from the idle weapon collects the medkit, adding one health item and posting
		// Pickup.
		scene.Run("hit Medkit");
		Assert.Null(scene.Find("Medkit"));
		Assert.Equal(1, quantities[(int)ItemType.Health]);
		Assert.Contains("Pickup", PlayerTests.Events());

		scene.Run("fire");
		scene.Run("wait 10");
		// Ten frames into a swing the weapon's hit leaves the crate in place; after that the
		// player's touch collects it.
		scene.Run("hit Crate");
		Assert.NotNull(scene.Find("Crate"));
		scene.Run("touch Crate");
		Assert.Null(scene.Find("Crate"));
		Assert.Equal(2, quantities[(int)ItemType.Health]);
	}

	[Fact]
	public void PickupsWithoutItemsAddNothingAndAnchoringPassesThroughPickups()
	{
		var scene = new Scene();
		scene.Run("wait 1");
		var bottle = scene.Find("Bottle").GetComponent<ItemPickup>();
		Assert.False(bottle.enabled);
		// The bottle's pickup turns on only when the crate's joint breaks, so the bottle is
		// anchored through the crate.
		scene.Find("Crate").GetComponent<WorldJoint2D>().NotifyImpulse(new Vector2(0, 100));
		Assert.True(bottle.enabled);

		var none = ScriptableObject.CreateInstance<PickupData>();
		none.AkEventName = "Empty";
		scene.Find("Medkit").GetComponent<ItemPickup>().PickupData = none;
		var negative = ScriptableObject.CreateInstance<PickupData>();
		negative.AkEventName = "Empty";
		negative.Type = ItemType.Health;
		negative.Quantity = -1;
		bottle.PickupData = negative;
		// A pickup with no item type and one with quantity -1 both play their sound but add
		// nothing, and the bottle is still removed.
		scene.Run("touch Medkit touch Bottle");
		Assert.Equal(2, PlayerTests.Events().Count(e => e == "Empty"));
		Assert.Equal(new[] { 0, 0 }, Player.Instance.Inventory.ItemQuantities.Take(2));
		Assert.Null(scene.Find("Bottle"));
	}

	[Fact]
	public void JointMonitorSetsBreakForcesPlaysBreaksAndUnregistersBrokenJoints()
	{
		var scene = new Scene();
		scene.Run("wait 1");
		// After one frame the joint monitor has set the bottle's break force to 5 and the crate
		// joint's to 20, and the bottle is not yet free.
		Assert.Equal(5, scene.Find("Bottle").GetComponent<Joint2D>().breakForce);
		var crateJoint = scene.Find("Crate").GetComponent<WorldJoint2D>();
		Assert.Equal(20, crateJoint.BreakForce);
		Assert.False(scene.Find("Bottle").GetComponent<ItemPickup>().enabled);

		// Breaking the bottle's joint plays Joint_Break and frees only the bottle.
		scene.Run("break Bottle");
		Assert.Contains("Joint_Break", PlayerTests.Events());
		Assert.True(scene.Find("Bottle").GetComponent<ItemPickup>().enabled);
		Assert.False(scene.Find("Crate").GetComponent<ItemPickup>().enabled);

		// An impulse of 19 stays under the break force of 20; 21 breaks it, plays Ground_Break and
		// frees the crate.
		crateJoint.NotifyImpulse(new Vector2(0, 19));
		Assert.False(crateJoint.IsBroken);
		crateJoint.NotifyImpulse(new Vector2(0, 21));
		Assert.Contains("Ground_Break", PlayerTests.Events());
		Assert.True(scene.Find("Crate").GetComponent<ItemPickup>().enabled);
	}

	[Fact]
	public void CameraFollowsThePlayerInsideTheGround()
	{
		var scene = new Scene();
		scene.Run("right");
		scene.Run("wait 30");
		float cameraX = scene.Find("Camera").transform.position.x;
		// After 30 frames the camera has moved right but lags behind the player.
		Assert.InRange(cameraX, 0.01f, Player.Instance.transform.position.x);

		Player.Instance.transform.position = new Vector3(100, -100);
		scene.Run("wait 600");
		// Far outside the ground, the camera stops at (22, -15) after 600 frames, still at z =
		// -10.
		Assert.Equal(new Vector3(22, -15, -10), scene.Find("Camera").transform.position);
	}

	[Fact]
	public void TilesCoverTheWholeViewOrthographicOrPerspective()
	{
		var scene = new Scene();
		scene.Run("wait 1");
		AssertCovered(scene, 8, 5);

		scene.Find("Camera").GetComponent<Camera>().orthographic = false;
		// With the camera at z = -10, MaxZ 10 gives the distance of 20; the half height 20 × tan
		// 30° ≈ 11.5 and the half width 18.4 is 1.6 times that.
		scene.Find("Background").GetComponent<CameraTiler>().MaxZ = 10;
		scene.Run("wait 1");
		// 60 degrees of view at 20 in front of the camera.
		AssertCovered(scene, 18.4f, 11.5f);

		var tiler = scene.Find("Background").GetComponent<CameraTiler>();
		// Locked horizontally and untiled vertically, only one tile stays active, following the
		// camera's x at its original y.
		tiler.HorizontalMode = TileMode.Lock;
		tiler.VerticalMode = TileMode.None;
		scene.Find("Camera").transform.position = new Vector3(1.5f, 0, -10);
		var tile = scene.Find("Tile").transform;
		float tileY = tile.localPosition.y;
		scene.Run("wait 1");
		Assert.Equal(new Vector3(scene.Find("Camera").transform.position.x, tileY), tile.localPosition);
		Assert.Single(tiler.GetComponentsInChildren<SpriteRenderer>(), t => t.gameObject.activeSelf);
	}

	[Fact]
	public void FaderFadesAndFinishesOnce()
	{
		var scene = new Scene();
		var fader = Fader.Instance;
		var fade = fader.GetComponent<CanvasGroup>();
		int finished = 0;
		fader.OnFadeFinished += () => finished++;
		// Half done after 60 frames and full after 150, with OnFadeFinished raised once even
		// though frames keep running past the end.
		fader.FadeOut(2);
		scene.Run("wait 60");
		Assert.Equal(0.5f, fade.alpha, 2);
		scene.Run("wait 90");
		Assert.Equal(1, fade.alpha);
		Assert.Equal(1, finished);

		// FadeIn(1) goes from full to half in 30 frames.
		fader.FadeIn(1);
		scene.Run("wait 30");
		Assert.Equal(0.5f, fade.alpha, 2);
	}

	[Fact]
	public void FootstepsFollowDistanceAndTheLastSurfaceEntered()
	{
		var scene = new Scene();
		scene.Run("enter Boards");
		Player.Instance.RigidBody.velocity = new Vector2(3, 0);
		// With velocity set to 3 units a second, 65 frames cover about 3.25 units, which must give
		// exactly six wood steps and no grass steps.
		scene.Run("wait 65");
		Assert.Equal(6, PlayerTests.Events().Count(e => e == "Wood_Footsteps"));
		Assert.DoesNotContain("Grass_Footsteps", PlayerTests.Events());
		scene.Run("exit Boards");
		scene.Run("wait 10");
		Assert.Contains("Grass_Footsteps", PlayerTests.Events());
	}

	[Fact]
	public void ImpactsDoorsAndAmbiencePostTheirEvents()
	{
		var scene = new Scene();
		scene.Run("touch Door");
		// Only the ambience has been posted so far: touching the door makes no impact sound.
		Assert.Equal(new[] { "Ambience" }, PlayerTests.Events());
		scene.Run("fire");
		scene.Run("wait 10");
		scene.Run("hit Door");
		Assert.Contains("Wood_Impact", PlayerTests.Events());

		var door = scene.Find("Door").GetComponent<Rigidbody2D>();
		// Speeds 150, 150, 50, 150 give two hinge sounds: one when the speed first goes high, none
		// while it stays high, and one after it drops to 50 and rises again.
		foreach (var speed in new[] { 150, 150, 50, 150 })
		{
			door.angularVelocity = speed;
			scene.Run("wait 1");
		}
		Assert.Equal(2, PlayerTests.Events().Count(e => e == "Door_Hinge"));
	}

	[Fact]
	public void AttackPromptShowsAtTheStartAndHidesForGoodAtTheEnd()
	{
		var scene = new Scene();
		var prompt = scene.Find("Tutorial").GetComponent<SpriteRenderer>();
		scene.Run("wait 1");
		Assert.False(prompt.enabled);
		scene.Run("enter TutorialStart");
		Assert.True(prompt.enabled);
		scene.Run("enter TutorialEnd");
		Assert.False(prompt.enabled);
		// Once the end has been reached, entering the start again no longer shows the prompt.
		scene.Run("exit TutorialStart");
		scene.Run("enter TutorialStart");
		Assert.False(prompt.enabled);
	}

	[Fact]
	public void MirrorColorCopiesTheChosenChannels()
	{
		Engine.Clear();
		var line = new GameObject("Line").AddComponent<LineRenderer>();
		line.startColor = new Color(0.2f, 0.4f, 0.6f, 0.8f);
		// Each mirror copies its target's colour onto its own renderer; the sprite starts as
		// transparent black.
		var sprite = Mirror(line, null).gameObject.AddComponent<SpriteRenderer>();
		sprite.color = new Color(0, 0, 0, 0);
		var ui = new GameObject("UI").AddComponent<CanvasRenderer>();
		ui.SetColor(line.startColor);
		var mirroredUI = Mirror(null, ui).gameObject.AddComponent<CanvasRenderer>();
		sprite.gameObject.SetActive(true);
		mirroredUI.gameObject.SetActive(true);
		Engine.Frame(1 / 60f);
		// With m_G false, green is not copied: the sprite keeps its 0 and the new CanvasRenderer
		// keeps 1, while red, blue and alpha come from the targets.
		Assert.Equal(new Color(0.2f, 0, 0.6f, 0.8f), sprite.color);
		Assert.Equal(new Color(0.2f, 1, 0.6f, 0.8f), mirroredUI.GetColor());
	}

	private static MirrorColor Mirror(Renderer target, CanvasRenderer targetUI)
	{
		var go = new GameObject("Mirror");
		// The object starts inactive so the private fields are set before the caller activates the
		// component.
		go.SetActive(false);
		var mirror = go.AddComponent<MirrorColor>();
		// Chunk(2) pairs each private field name with its value.
		foreach (var field in new object[] { "m_target", target, "m_targetUI", targetUI, "m_G", false }.Chunk(2))
		{
			typeof(MirrorColor).GetField((string)field[0], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mirror, field[1]);
		}
		return mirror;
	}

	private static void AssertCovered(Scene scene, float halfWidth, float halfHeight)
	{
		var tiles = scene.Find("Background").GetComponentsInChildren<SpriteRenderer>().Where(t => t.gameObject.activeSelf).Select(t => t.transform.position).ToArray();
		// Every point on a 0.5 grid over the view must fall inside an active tile, with each tile
		// counted as a 4 by 4 square extending up and right from its position.
		for (float x = -halfWidth; x <= halfWidth; x += 0.5f)
		{
			for (float y = -halfHeight; y <= halfHeight; y += 0.5f)
			{
				Assert.Contains(tiles, t => t.x <= x && x <= t.x + 4 && t.y <= y && y <= t.y + 4);
			}
		}
	}
}
