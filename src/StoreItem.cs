/*
 * An asset describing a buyable item: its display name, its price compared against collected
 * stars, and an out-of-stock flag.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
[CreateAssetMenu(menuName = "Buyable items/Store item")]
public class StoreItem : ScriptableObject
{
    public string Name;
    public int Price;
    public bool OutOfStock;
}
