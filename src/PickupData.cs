/*
 * Asset describing a pickup: its sound event, item type and quantity, which defaults to 1.
 */
using UnityEngine;

[CreateAssetMenu]
public class PickupData : ScriptableObject
{
    public string AkEventName;
    public ItemType Type;
    public int Quantity = 1;
}
