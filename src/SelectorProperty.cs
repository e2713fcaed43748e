/*
 * Holds a value and notifies subscribers, passing the new value as an object, only when an
 * assignment changes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A value that implements ISelectorProperty.
/// </summary>
public class SelectorProperty<T> : ISelectorProperty<T>
{
	private T m_value;

	private Action<object> m_onValueChanged;

	public T Value
	{
		get
		{
			return m_value;
		}
		set
		{
			// Assigning a value equal under the default comparer, such as null over null, raises
			// no notification.
			if (!EqualityComparer<T>.Default.Equals(value, m_value))
			{
				m_value = value;

				if (m_onValueChanged != null)
				{
					m_onValueChanged(m_value);
				}
			}
		}
	}

	public void SubscribeValueChanged(Action<object> method)
	{
		m_onValueChanged += method;
	}

	public void UnsubscribeValueChanged(Action<object> method)
	{
		m_onValueChanged -= method;
	}
}
