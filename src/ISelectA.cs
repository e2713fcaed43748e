using System;

/// <summary>
/// Something with a selected object that tells its subscribers when the selection changes.
/// </summary>
public interface ISelectA<T>
{
	T SelectedObject { get; }

	void SubscribeSelectedObjectChanged(Action method);

	void UnsubscribeSelectedObjectChanged(Action method);
}
