/*
 * Asset that holds a conversation as an ordered array of text lines, creatable from the asset
 * menu.
 */
using UnityEngine;

[CreateAssetMenu]
public class ConversationData : ScriptableObject
{
    public string[] Lines;
}
