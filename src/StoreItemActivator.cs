/*
 * In Awake, labels the child Text as "Name: Price" and disables the button when the item is out of
 * stock or StarsCollected is below the price. For example, price 50 with 49 stars disables it,
 * while 50 stars keeps it clickable.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class StoreItemActivator : MonoBehaviour
{
    public StoreItem StoreItem;
    public LevelStats LevelStats;

    void Awake()
    {
        gameObject.GetComponentInChildren<Text>().text = StoreItem.Name + ": " + StoreItem.Price;

        if (StoreItem.OutOfStock || LevelStats.StarsCollected < StoreItem.Price)
        {
            gameObject.GetComponent<Button>().interactable = false;
        }
    }
}
