using UnityEngine;

// ReSharper disable once CheckNamespace
[CreateAssetMenu(menuName = "Buyable items/Store")]
public class Store : ScriptableObject
{
    /// <summary>
    /// Price list asset holding the items offered in the store.
    /// </summary>
    public StoreItem[] Items;
}
