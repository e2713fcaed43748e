// Stand-in for the audio engine's AkSoundEngine, not the audio engine: nothing is heard; each
// posted event is recorded with its object, for the host to print and the tests to read.
using System.Collections.Generic;
using UnityEngine;

public static class AkSoundEngine
{
	public static readonly List<KeyValuePair<string, GameObject>> Posted = new List<KeyValuePair<string, GameObject>>();

	/// <summary>
	/// Returns a playing id; an empty name posts nothing and returns 0.
	/// </summary>
	public static uint PostEvent(string eventName, GameObject gameObject)
	{
		if (string.IsNullOrEmpty(eventName))
		{
			return 0;
		}
		Posted.Add(new KeyValuePair<string, GameObject>(eventName, gameObject));
		return (uint)Posted.Count;
	}
}
