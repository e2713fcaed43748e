public enum TileMode
{
	None,
	Lock,
	Tile
}
