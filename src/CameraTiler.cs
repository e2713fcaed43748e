using UnityEngine;

/// <summary>
/// Simple script to tile your object across the camera's view.
/// </summary>
public class CameraTiler : Populator
{
	/// <summary>
	/// The camera to tile for.
	/// </summary>
	[Tooltip("The camera to tile for.")]
	public Camera TargetCamera;

	/// <summary>
	/// The world size of the tile.
	/// </summary>
	[Tooltip("The world size of the tile.")]
	public Vector2 TileSize;

	/// <summary>
	/// The furthest z position of the child element.
	/// </summary>
	[Tooltip("The furthest z position of the child element.")]
	public float MaxZ;

	/// <summary>
	/// Tile repeats along that axis, Lock uses the camera position, and None keeps each copy's own
	/// local coordinate.
	/// </summary>
	public TileMode HorizontalMode;
	public TileMode VerticalMode;

	protected override void Start()
	{
		base.Start();

		// if TargetCamera was not set, use the main camera
		if (TargetCamera == null)
		{
			TargetCamera = Camera.main;
		}
	}

	/// <summary>
	/// Only indices 0 and 2 are read, as opposite corners of the view. Abs makes the size
	/// independent of which diagonal they form.
	/// </summary>
	Vector3[] m_corners = new Vector3[4];

	protected override void Update()
	{
		base.Update();

		// camera corners are calculated relative to the camera
		if (TargetCamera.orthographic)
		{
			m_corners[0] = new Vector3(-TargetCamera.orthographicSize * TargetCamera.aspect, -TargetCamera.orthographicSize);
			m_corners[2] = new Vector3(TargetCamera.orthographicSize * TargetCamera.aspect, TargetCamera.orthographicSize);
		}
		else
		{
			// Takes the frustum slice at the furthest child, MaxZ minus camera z from the camera.
			TargetCamera.CalculateFrustumCorners(TargetCamera.rect, MaxZ - TargetCamera.transform.position.z, Camera.MonoOrStereoscopicEye.Mono, m_corners);
		}

		// set corners to be relative to this object.
		Vector3 positionOffset = TargetCamera.transform.position;
		// Corners become relative to this object, matching the local positions set on the copies.
		positionOffset -= transform.position;
		Vector3 corner2Position = m_corners[2] + positionOffset;
		Vector3 corner0Position = m_corners[0] + positionOffset;
		Vector2 viewSize = new Vector2(Mathf.Abs(corner0Position.x - corner2Position.x), Mathf.Abs(corner0Position.y - corner2Position.y));

		Vector2Int topLeftCell = new Vector2Int(
			Mathf.FloorToInt(corner0Position.x / TileSize.x),
			Mathf.FloorToInt(corner0Position.y / TileSize.y));

		// The extra tile covers a partial tile at each edge when the view is not grid aligned. For
		// example, a view 10 wide with tiles 4 wide gives ceil(2.5)+1 = 4.
		Vector2Int tileCount = new Vector2Int(
			HorizontalMode == TileMode.Tile ? Mathf.CeilToInt(viewSize.x / TileSize.x) + 1 : 1,
			VerticalMode == TileMode.Tile ? Mathf.CeilToInt(viewSize.y / TileSize.y) + 1 : 1);

		// The full set of copies is positioned again every frame between these two calls.
		BeginPopulate();

		for ( int x = 0; x < tileCount.x; x++ )
		{
			// Covers topLeftCell.x through topLeftCell.x+count-1 once each. For example, with
			// topLeftCell.x = 3 and four tiles, x = 0..3 gives 6, 3, 4, 5.
			int worldX = MathUtility.Mod(x + topLeftCell.x, tileCount.x) + topLeftCell.x;
			for ( int y = 0; y < tileCount.y; y++ )
			{
				int worldY = MathUtility.Mod(y + topLeftCell.y, tileCount.y) + topLeftCell.y;

				var copy = this.ActivateOrClone<Transform>();

				float tileX;
				switch ( HorizontalMode )
				{
				case TileMode.Lock:
					tileX = TargetCamera.transform.position.x;
					break;
				case TileMode.None:
					tileX = copy.localPosition.x;
					break;
				case TileMode.Tile:
					tileX = worldX * TileSize.x;
					break;
				default:
					// An undefined enum value throws on every frame.
					throw new System.ArgumentOutOfRangeException("HorizontalMode");
				}

				float tileY;
				switch ( VerticalMode )
				{
				case TileMode.Lock:
					tileY = TargetCamera.transform.position.y;
					break;
				case TileMode.None:
					tileY = copy.localPosition.y;
					break;
				case TileMode.Tile:
					tileY = worldY * TileSize.y;
					break;
				default:
					throw new System.ArgumentOutOfRangeException("VerticalMode");
				}

				copy.localPosition = new Vector3(tileX, tileY, copy.localPosition.z);
			}
		}

		FinishPopulate();
	}
}
