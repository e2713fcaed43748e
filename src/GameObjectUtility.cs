using UnityEngine;

public static class GameObjectUtility
{
	/// <summary>
	/// The component's sibling of type T, or null when the component itself is null.
	/// </summary>
	public static T GetComponent<T>(Component component) where T : Component
	{
		return component ? component.GetComponent<T>() : null;
	}

	public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component, new()
	{
		var component = gameObject.GetComponent<T>();
		return component ? component : gameObject.AddComponent<T>();
	}
}
