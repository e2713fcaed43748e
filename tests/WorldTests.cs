using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void CameraFollowsThePlayerInsideTheGround()
	{
		var scene = new Scene();
		scene.Run("right");
		scene.Run("wait 30");
		float cameraX = scene.Find("Camera").transform.position.x;
		Assert.InRange(cameraX, 0.01f, Player.Instance.transform.position.x);

		Player.Instance.transform.position = new Vector3(100, -100);
		scene.Run("wait 600");
		Assert.Equal(new Vector3(22, -15, -10), scene.Find("Camera").transform.position);
	}

	[Fact]
	public void TilesCoverTheWholeViewOrthographicOrPerspective()
	{
		var scene = new Scene();
		scene.Run("wait 1");
		AssertCovered(scene, 8, 5);

		scene.Find("Camera").GetComponent<Camera>().orthographic = false;
		scene.Find("Background").GetComponent<CameraTiler>().MaxZ = 10;
		scene.Run("wait 1");
		// 60 degrees of view at 20 in front of the camera.
		AssertCovered(scene, 18.4f, 11.5f);
	}

	private static void AssertCovered(Scene scene, float halfWidth, float halfHeight)
	{
		var tiles = scene.Find("Background").GetComponentsInChildren<SpriteRenderer>().Where(t => t.gameObject.activeSelf).Select(t => t.transform.position).ToArray();
		for (float x = -halfWidth; x <= halfWidth; x += 0.5f)
		{
			for (float y = -halfHeight; y <= halfHeight; y += 0.5f)
			{
				Assert.Contains(tiles, t => t.x <= x && x <= t.x + 4 && t.y <= y && y <= t.y + 4);
			}
		}
	}
}
