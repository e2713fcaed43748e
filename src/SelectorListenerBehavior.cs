using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Behavior that can find a parent generic selector and invoke functions when the selected object changes.
/// </summary>
public class SelectorListenerBehavior<T, U> : PeriodicBehavior
{
	[SerializeField, Tooltip("If set, another component on the same object can be this component's parent.")]
	private bool m_allowSelfParent = false;

	/// <summary>
	/// Null until FindParentSelectors finds a parent, and cleared again in OnDisable.
	/// </summary>
	private ISelector<T> m_parentSelector1;

	private ISelector<U> m_parentSelector2;

	public event Action<T> ParentSelectionChangedEvent1;

	public event Action<U> ParentSelectionChangedEvent2;

	/// <summary>
	/// Holds the object whose events are currently subscribed, so that same object is unsubscribed
	/// on the next change or on disable, even after the selector has moved on.
	/// </summary>
	private T m_previousParentSelectedObject1;

	private U m_previousParentSelectedObject2;

	/// <summary>
	/// The parent's selected object.
	/// </summary>
	public T ParentSelectedObject1
	{
		get
		{
			// Without a parent selector, listeners receive default(T), which is null or zero.
			if (m_parentSelector1 == null)
				return default(T);

			return m_parentSelector1.SelectedObject;
		}
	}

	/// <summary>
	/// The parent's selected object.
	/// </summary>
	public U ParentSelectedObject2
	{
		get
		{
			if (m_parentSelector2 == null)
				return default(U);

			return m_parentSelector2.SelectedObject;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		FindParentSelectors();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		if (m_previousParentSelectedObject1 != null)
		{
			UnsubscribeEvents1(m_previousParentSelectedObject1);
		}

		if (m_previousParentSelectedObject2 != null)
		{
			UnsubscribeEvents2(m_previousParentSelectedObject2);
		}

		if (m_parentSelector1 != null)
		{
			m_parentSelector1.UnsubscribeSelectedObjectChanged(OnParentSelectedObjectChanged1);
			m_parentSelector1 = null;
		}

		if (m_parentSelector2 != null)
		{
			m_parentSelector2.UnsubscribeSelectedObjectChanged(OnParentSelectedObjectChanged2);
			m_parentSelector2 = null;
		}
	}

	/// <summary>
	/// Subscribe action to Parent Selection Changed, and also invokes it immediately.
	/// </summary>
	public void SubscribeSelectionChanged1(Action<T> action)
	{
		ParentSelectionChangedEvent1 += action;
		// A new subscriber gets the current selection at once, or default when no parent was
		// found.
		action(ParentSelectedObject1);
	}

	/// <summary>
	/// Subscribe action to Parent Selection Changed, and also invokes it immediately.
	/// </summary>
	public void SubscribeSelectionChanged2(Action<U> action)
	{
		ParentSelectionChangedEvent2 += action;
		action(ParentSelectedObject2);
	}

	private static List<Component> s_componentBuffer = new List<Component>();

	/// <summary>
	/// Attemps to find the parent generic selectors.
	/// </summary>
	public void FindParentSelectors()
	{
		// Both lookups use the same self-parent setting and pass the change handler for their own
		// type.
		SelectorListenerBehavior<T>.FindParentSelector(this, ref m_parentSelector1, OnParentSelectedObjectChanged1, m_allowSelfParent );
		SelectorListenerBehavior<U>.FindParentSelector(this, ref m_parentSelector2, OnParentSelectedObjectChanged2, m_allowSelfParent);
	}

	/// <summary>
	/// Overwrite this to automatically subscribe to parents events, such as changed values.
	/// This will be called when a new <see cref="ParentSelectedObject1"/> is selected.
	/// </summary>
	/// <param name="target">The object to subscribe to.</param>
	protected virtual void SubscribeEvents1(T target) { }

	/// <summary>
	/// Overwrite this to automatically unsubscribe to parents events, such as changed values.
	/// This will be called before a <see cref="ParentSelectedObject1"/> is deselected.
	/// </summary>
	/// <param name="target">The object to unsubscribe to.</param>
	protected virtual void UnsubscribeEvents1(T target) { }

	/// <summary>
	/// Overwrite this to automatically subscribe to parents events, such as changed values.
	/// This will be called when a new <see cref="ParentSelectedObject2"/> is selected.
	/// </summary>
	/// <param name="target">The object to subscribe to.</param>
	protected virtual void SubscribeEvents2(U target) { }

	/// <summary>
	/// Overwrite this to automatically unsubscribe to parents events, such as changed values.
	/// This will be called before a <see cref="ParentSelectedObject2"/> is deselected.
	/// </summary>
	/// <param name="target">The object to unsubscribe to.</param>
	protected virtual void UnsubscribeEvents2(U target) { }

	/// <summary>
	/// The old target is unsubscribed before the new one is stored and subscribed. The event fires
	/// last, so listeners see an object that is already hooked up. A null selection skips
	/// subscribing but still raises the event.
	/// </summary>
	protected virtual void OnParentSelectedObjectChanged1()
	{
		if (m_previousParentSelectedObject1 != null)
		{
			UnsubscribeEvents1(m_previousParentSelectedObject1);
		}

		m_previousParentSelectedObject1 = ParentSelectedObject1;

		if (m_previousParentSelectedObject1 != null)
		{
			SubscribeEvents1(m_previousParentSelectedObject1);
		}

		if (ParentSelectionChangedEvent1 != null)
		{
			ParentSelectionChangedEvent1(ParentSelectedObject1);
		}
	}

	/// <summary>
	/// Same order as OnParentSelectedObjectChanged1, applied to the second selector.
	/// </summary>
	protected virtual void OnParentSelectedObjectChanged2()
	{
		if (m_previousParentSelectedObject2 != null)
		{
			UnsubscribeEvents2(m_previousParentSelectedObject2);
		}

		m_previousParentSelectedObject2 = ParentSelectedObject2;

		if (m_previousParentSelectedObject2 != null)
		{
			SubscribeEvents2(m_previousParentSelectedObject2);
		}

		if (ParentSelectionChangedEvent2 != null)
		{
			ParentSelectionChangedEvent2(ParentSelectedObject2);
		}
	}
}
