using System;

/// <summary>
/// A value whose listeners are told when it changes.
/// </summary>
public interface ISelectorProperty<T>
{
	T Value { get; set; }

	void SubscribeValueChanged(Action<object> method);

	void UnsubscribeValueChanged(Action<object> method);
}
