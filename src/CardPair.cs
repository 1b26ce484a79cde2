/*
 * Holds the last two cards picked in a memory game and acts on the RotorMenu above each one.
 * Assigning CurrentCard shifts the old current card into the previous slot, so the pair reflects
 * the two most recent assignments. Comparing, flipping back and re-enabling need both slots
 * filled, and NullifyCards empties both for the next turn.
 */
using UnityEngine;

public class CardPair
{
    private GameObject _previousCard;
    private GameObject _currentCard;

    public int Count
    {
        get
        {
            int count = 0;
            if (_currentCard != null)
                count++;
            if (_previousCard != null)
                count++;
            return count;
        }
    }

    public GameObject CurrentCard
    {
        get { return _currentCard; }
        set
        {
            // The old current card must be saved before it is overwritten, otherwise both slots
            // would end up holding the new card.
            _previousCard = _currentCard;
            _currentCard = value;
        }
    }

    public void NullifyCards()
    {
        _currentCard = null;
        _previousCard = null;
    }

    public void FlipCards()
    {
        if ((_currentCard == null) || (_previousCard == null)) return;

        _currentCard.GetComponentInParent<RotorMenu>().MoveToNext();
        _previousCard.GetComponentInParent<RotorMenu>().MoveToNext();
    }

    public void SetCardsToActive()
    {
        if ((_currentCard == null) || (_previousCard == null)) return;

        _currentCard.GetComponentInParent<RotorMenu>().Enabled = true;
        _previousCard.GetComponentInParent<RotorMenu>().Enabled = true;
    }

    public bool AreEqual
    {
        get
        {
            // Count == 2 short-circuits, so sprite names are read only when both cards exist; two
            // cards match when their sprites share a name.
            return Count == 2 && _currentCard.GetComponent<SpriteRenderer>().sprite.name == _previousCard.GetComponent<SpriteRenderer>().sprite.name;
        }
    }
}
