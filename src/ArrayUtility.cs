using System;

public static class ArrayUtility
{
	/// <summary>
	/// Does this array contain an object?
	/// </summary>
	public static bool Contains(this Array array, object element)
	{
		return IndexOf(array, element) >= 0;
	}

	/// <summary>
	/// Find the index of element in array or return -1.
	/// </summary>
	public static int IndexOf(this Array array, object element)
	{
		for ( int i = 0; i < array.Length; i++ )
		{
			if ( object.Equals(array.GetValue(i), element) )
			{
				return i;
			}
		}
		return -1;
	}
}
