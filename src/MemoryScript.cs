/*
 * Drives a memory card game. The RotorMenu on each object tagged Card reports item changes here,
 * changes that land on a face-down card are ignored, and each revealed card goes into one shared
 * CardPair. DrawState locks each revealed card's menu, and once two cards are held EvaluationState
 * turns back a mismatched pair and clears the pair for the next turn.
 */
using System;
using System.Linq;
using UnityEngine;

public class MemoryScript : MonoBehaviour
{
    private CardPair _cardPair;
    private IMemoryState _currentState;

    void Start()
    {
        var cards = GameObject.FindGameObjectsWithTag("Card").ToList();
        // Subscribes only at start, so only cards present and tagged at that moment are watched.
        cards.ForEach(x => x.GetComponentInChildren<RotorMenu>().OnAfterChangeItem += OnItemChanged);

        _cardPair = new CardPair();
        _currentState = new DrawState();
    }

    private void OnItemChanged(object sender, EventArgs eventArgs)
    {
        var selectedItemEventArgs = eventArgs as SelectedItemEventArgs;

        if (selectedItemEventArgs == null) return;

        // Changes landing on a sprite whose name contains Cardback are face-down and do not count
        // as a draw.
        if (selectedItemEventArgs.GameObject.GetComponent<SpriteRenderer>().sprite.name.Contains("Cardback")) return;

        _cardPair.CurrentCard = selectedItemEventArgs.GameObject;
        _currentState = _currentState.Handle(_cardPair);
    }
}

public class EvaluationState : IMemoryState
{
    public IMemoryState Handle(CardPair cardPair)
    {
        if (!cardPair.AreEqual)
        {
            // Re-enabling must come before flipping, since MoveToNext does nothing while a menu's
            // Enabled is false.
            cardPair.SetCardsToActive();
            cardPair.FlipCards();
        }

        cardPair.NullifyCards();

        return new DrawState();
    }
}

public class DrawState : IMemoryState
{
    public IMemoryState Handle(CardPair cardPair)
    {
        cardPair.CurrentCard.GetComponentInParent<RotorMenu>().Enabled = false;

        // The second card both gets locked and triggers evaluation in the same call.
        if (cardPair.Count == 2)
            return new EvaluationState().Handle(cardPair);

        return new DrawState();
    }
}
