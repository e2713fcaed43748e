/*
 * Holds item counts in a five-slot array indexed by ItemType cast to int; AddItem adds the given
 * quantity to the matching slot.
 */
using UnityEngine;

public class Inventory : PeriodicBehavior
{
    public int[] ItemQuantities { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        ItemQuantities = new int[5];
    }

    public void AddItem(ItemType type, int qty)
    {
        ItemQuantities[(int)type] += qty;
    }
}
