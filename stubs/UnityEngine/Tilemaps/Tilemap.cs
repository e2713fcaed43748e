// Stand-in for the game engine's tilemap (UnityEngine.Tilemaps), not the engine itself: it holds
// only the bounds of its tiles, set by whoever builds the scene.
namespace UnityEngine.Tilemaps
{
	public class Tilemap : Component
	{
		public Bounds localBounds;
	}
}
