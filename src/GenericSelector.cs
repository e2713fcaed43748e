using System;
using System.Collections.Generic;

/// <summary>
/// The parent selector that listeners find: setting a new SelectedObject calls its subscribers.
/// </summary>
public class GenericSelector<T> : PeriodicBehavior, ISelector<T>
{
	private T m_selectedObject;

	private Action m_onSelectedObjectChanged;

	public T SelectedObject
	{
		get
		{
			return m_selectedObject;
		}
		set
		{
			if (!EqualityComparer<T>.Default.Equals(value, m_selectedObject))
			{
				m_selectedObject = value;

				if (m_onSelectedObjectChanged != null)
				{
					m_onSelectedObjectChanged();
				}
			}
		}
	}

	public void SubscribeSelectedObjectChanged(Action method)
	{
		m_onSelectedObjectChanged += method;
	}

	public void UnsubscribeSelectedObjectChanged(Action method)
	{
		m_onSelectedObjectChanged -= method;
	}
}
