/*
 * Tests for the binary read and write helpers, the array search extensions, and the selector
 * classes that pass a parent's selection on to listeners in its children.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void BinaryValuesRoundTrip()
	{
		var stream = new MemoryStream();
		var writer = new BinaryWriter(stream);
		var guid = Guid.NewGuid();
		var date = new DateTime(2026, 12, 13, 14, 30, 0);
		writer.Write(new Vector2(1, 2));
		writer.Write(new Vector3(1, 2, 3));
		writer.Write(new Quaternion(1, 2, 3, 4));
		writer.Write((PeriodicInt)(-7));
		writer.Write(PeriodicInt.PositiveInfinity);
		writer.Write(PeriodicInt.NegativeInfinity);
		// Colours are stored as bytes: 2 clamps to 1, -1 to 0, and 0.5 × 255 = 127.5 rounds to
		// 128, so 0.5 comes back as 128/255.
		writer.Write(new Color(2, 0.5f, -1, 1));
		writer.Write(guid);
		writer.Write(date);
		writer.Write(TimeSpan.FromMinutes(90));
		writer.Write((byte)3);

		stream.Position = 0;
		var reader = new BinaryReader(stream);
		Assert.Equal(new Vector2(1, 2), reader.ReadVector2());
		Assert.Equal(new Vector3(1, 2, 3), reader.ReadVector3());
		Assert.Equal(new Quaternion(1, 2, 3, 4), reader.ReadQuaternion());
		Assert.Equal(-7, (int)reader.ReadPeriodicInt());
		Assert.True(reader.ReadPeriodicInt().IsPositiveInfinity);
		Assert.True(reader.ReadPeriodicInt().IsNegativeInfinity);
		Assert.Equal(new Color(1, 128 / 255f, 0, 1), reader.ReadColor());
		Assert.Equal(guid, reader.ReadGuid());
		Assert.Equal(date, reader.ReadDateTime());
		Assert.Equal(TimeSpan.FromMinutes(90), reader.ReadTimeSpan());
		// Assert.Throws demands exactly Exception, not a subtype such as EndOfStreamException,
		// when the trailing byte 3 is read as a PeriodicInt.
		Assert.Throws<Exception>(() => reader.ReadPeriodicInt());
	}

	[Fact]
	public void ArraySearchFindsElementsByValue()
	{
		Assert.True(new[] { 1, 2, 3 }.Contains(2));
		// A newly built string shows that matching is by value, not by reference.
		Assert.Equal(1, new[] { "a", "b" }.IndexOf(new string('b', 1)));
		Assert.Equal(-1, new[] { 1, 2, 3 }.IndexOf(4));
	}

	private class Listener : SelectorListenerBehavior<string, int>
	{
		public readonly List<string> Log = new List<string>();

		protected override void SubscribeEvents1(string target)
		{
			Log.Add("+" + target);
		}

		protected override void UnsubscribeEvents1(string target)
		{
			Log.Add("-" + target);
		}
	}

	[Fact]
	public void ListenersFollowTheParentSelection()
	{
		Engine.Clear();
		var selector = new GameObject("Parent").AddComponent<GenericSelector<string>>();
		var child = new GameObject("Child");
		child.transform.SetParent(selector.transform);
		var listener = child.AddComponent<Listener>();
		var seen = new List<string>();
		listener.SubscribeSelectionChanged1(seen.Add);
		selector.SelectedObject = "a";
		selector.SelectedObject = "b";
		// Subscribing reports the current selection at once, null at first, then each change.
		Assert.Equal(new[] { null, "a", "b" }, seen);
		// Events are subscribed for each non-null selection and unsubscribed from the previous one
		// before the next; null gets neither.
		Assert.Equal(new[] { "+a", "-a", "+b" }, listener.Log);

		int second = -1;
		listener.SubscribeSelectionChanged2(value => second = value);
		// The second callback also fires at once with its current value, the default 0.
		Assert.Equal(0, second);
	}

	[Fact]
	public void SelectorPropertyCallsListenersOnlyOnChange()
	{
		var property = new SelectorProperty<int>();
		var calls = new List<object>();
		property.SubscribeValueChanged(calls.Add);
		property.Value = 3;
		property.Value = 3;
		property.Value = 4;
		// Setting the same value twice calls the listener only once.
		Assert.Equal(new object[] { 3, 4 }, calls);
	}
}
