public enum ItemType
{
	None,
	Health
}
