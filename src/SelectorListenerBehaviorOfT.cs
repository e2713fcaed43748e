using System;
using UnityEngine;

/// <summary>
/// Finds a listener's parent selector of one type.
/// </summary>
public class SelectorListenerBehavior<T> : PeriodicBehavior
{
	/// <summary>
	/// Finds the nearest ISelector up the parent chain, starting at the component's own object only
	/// when allowSelfParent and never taking the component itself. Moves the onChanged subscription
	/// to it and calls onChanged once, so the listener takes the current selection.
	/// </summary>
	public static void FindParentSelector(Component component, ref ISelector<T> selector, Action onChanged, bool allowSelfParent)
	{
		ISelector<T> found = null;
		for (var t = allowSelfParent ? component.transform : component.transform.parent; t && found == null; t = t.parent)
		{
			foreach (var candidate in t.GetComponents<ISelector<T>>())
			{
				if (!ReferenceEquals(candidate, component))
				{
					found = candidate;
					break;
				}
			}
		}

		if (selector != null)
		{
			selector.UnsubscribeSelectedObjectChanged(onChanged);
		}
		selector = found;
		if (selector != null)
		{
			selector.SubscribeSelectedObjectChanged(onChanged);
		}
		onChanged();
	}
}
