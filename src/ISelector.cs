using System;

/// <summary>
/// Something with a selected object that tells its subscribers when the selection changes.
/// </summary>
public interface ISelector<T>
{
	T SelectedObject { get; }

	void SubscribeSelectedObjectChanged(Action method);

	void UnsubscribeSelectedObjectChanged(Action method);
}
