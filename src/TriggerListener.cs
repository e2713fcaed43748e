using System;
using UnityEngine;

/// <summary>
/// Passes on this object's trigger entries to whoever subscribes.
/// </summary>
public class TriggerListener : PeriodicBehavior
{
	public event Action<Collider2D> OnTriggerEnter;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (OnTriggerEnter != null)
		{
			OnTriggerEnter(collision);
		}
	}
}
