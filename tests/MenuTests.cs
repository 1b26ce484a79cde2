/*
 * Drives the rotating menus of the store and memory scenes with scripted or direct mouse and touch
 * input, then checks which item is current, what is shown and which state the menu is in. Drag and
 * DragNow both press at one x and release at another on the line y 540: Drag builds script lines
 * for TestGame.Play, while DragNow sets Input directly and then lets the menu settle. Other tests
 * check the edit-mode layout on a circle, the memory cards, the palette timing and the store
 * buttons.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static string Drag(float time, int fromX, int toX) =>
        $"{time} mouse {fromX} 540\n{time + 0.1f} mousedown\n{time + 0.2f} mouse {toX} 540\n{time + 0.3f} mouseup\n";

    /// <summary>
    /// Presses at fromX for 0.1 s, moves to toX for 0.1 s, releases, then runs `settle` seconds (2
    /// by default) so the turn can finish; a short settle such as 5/60 s reads the state
    /// mid-animation.
    /// </summary>
    static void DragNow(float fromX, float toX, float settle = 2f)
    {
        Input.mousePosition = new Vector3(fromX, 540);
        Input.Set("Mouse0", true);
        TestGame.Run(0.1f);
        Input.mousePosition = new Vector3(toX, 540);
        TestGame.Run(0.1f);
        Input.Set("Mouse0", false);
        TestGame.Run(settle);
    }

    static RotorMenu Menu => TestGame.Get<RotorMenu>("Menu");

    [Fact]
    public void DraggingTheMenuTurnsTheRingToTheNextItemAndTheClickShowsItsLevelStar()
    {
        // The press at 0.6 s is held until 2.5 s while the mouse is 140 to the right; the click on
        // Title at 3.8 s must find nothing to click.
        var log = TestGame.Play("Store", 4, "0.5 mouse 960 540\n0.6 mousedown\n0.7 mouse 1100 540\n2.5 mouseup\n3.8 click Title\n3.9 click Husky Button");

        Assert.Equal(("Menu Item 2", "IdleMenuState"), (Menu.MenuItems.Current.name, Menu.RotorMenuStates.GetType().Name));
        Assert.Equal((true, false), (Engine.Find("Menu Item 2").activeSelf, Engine.Find("Menu Item 1").activeSelf));
        Assert.Equal((true, false), (Engine.Find("Level 2 Scenery").activeSelf, Engine.Find("Level 1 Scenery").activeSelf));
        Assert.False(TestGame.Get<Canvas>("Title Canvas").enabled);
        Assert.True(TestGame.Get<Text>("Level Info").enabled);
        // The level info text is switched on only after the title canvas is switched off in the
        // log.
        Assert.True(log.IndexOf("Text of Level Info on") > log.IndexOf("Canvas of Title Canvas off"));
        Assert.Equal((true, false), (Engine.Find("Transparent Star").activeSelf, Engine.Find("Sparkling Star").activeSelf));
        Assert.Equal(new Vector3(40, 0, -10), Camera.main.transform.position);
        Assert.Contains("click Title: nothing to click\n", log);
        Assert.Contains("click Husky Button\n", log);
    }

    [Fact]
    public void TouchesStepTheMenuOnAndroid()
    {
        // A touch dragged left from 960 to 800 steps back, wrapping from the first item to item 3.
        TestGame.Play("Store", 2, "0 platform Android\n0.5 touch 960 540\n0.7 touch 800 540\n0.9 untouch");

        Assert.Equal("Menu Item 3", Menu.MenuItems.Current.name);
    }

    [Fact]
    public void ATapSelectsASwipeStepsAndNeitherWorksOffTheMenuOrWhenTheMenuIsStopped()
    {
        TestGame.Load("Store");
        var selections = 0;
        Menu.OnSelectItem += (sender, e) => selections++;

        // A press and release in place is a tap: it selects, and only 5/60 s later the spotlight
        // is already above 0.6.
        DragNow(960, 960, 5 / 60f);
        Assert.True(TestGame.Get<Light>("Spotlight").intensity > 0.6f);
        TestGame.Run(1);
        // A 140-pixel drag to the right steps to index 1 without adding a selection.
        DragNow(960, 1100);
        Assert.Equal((1, 1), (selections, Menu.MenuItems.CurrentIndex));

        // A drag from 200 to 400 is off the menu, and once Enabled is false a drag on the menu is
        // ignored as well, so both counts stay at one.
        DragNow(200, 400);
        Menu.Enabled = false;
        DragNow(960, 1100);
        Assert.Equal((1, 1), (selections, Menu.MenuItems.CurrentIndex));
    }

    [Fact]
    public void TheAllowFlagsStopStepsAndSelections()
    {
        TestGame.Load("Store");
        var handler = TestGame.Get<PointingInputHandler>("Menu");
        handler.AllowToggling = false;
        handler.AllowSelection = false;
        var selections = 0;
        Menu.OnSelectItem += (sender, e) => selections++;

        // With both flags off, neither the tap nor the drag changes the count or the index.
        DragNow(960, 960);
        DragNow(960, 1100);
        Assert.Equal((0, 0), (selections, Menu.MenuItems.CurrentIndex));
    }

    [Fact]
    public void AStepDuringATurnIsDroppedAndStepsWrapAroundBothWays()
    {
        TestGame.Load("Store");
        // A step given 0.05 s after another, while the ring still turns, is dropped; after 2 s of
        // settling the next step wraps from item 3 to item 1.
        Menu.MoveToPrevious();
        Assert.Equal("Menu Item 3", Menu.MenuItems.Current.name);
        TestGame.Run(0.05f);
        Menu.MoveToNext();
        Assert.Equal("Menu Item 3", Menu.MenuItems.Current.name);

        TestGame.Run(2);
        Menu.MoveToNext();
        Assert.Equal("Menu Item 1", Menu.MenuItems.Current.name);
    }

    [Fact]
    public void InEditModeTheMenuAndTheWheelLayTheirItemsEvenlyOnACircle()
    {
        TestGame.Load("Loading");
        GameObject Parent(string name, int children)
        {
            var parent = new GameObject(name);
            for (var i = 0; i < children; i++)
            {
                new GameObject("Item " + i, typeof(SlotMachineItemInfo)).transform.SetParent(parent.transform);
            }
            return parent;
        }
        // Three items at diameter 2, one lone item and seven wheel items get laid out by calling
        // Update with play off and the editor on; a menu of one item throws.
        var menu = Parent("Ring", 3).AddComponent<RotorMenu>();
        menu.MenuDiameter = 2;
        var single = Parent("Single", 1).AddComponent<RotorMenu>();
        var wheel = Parent("Wheel", 7).AddComponent<PrizeWheel>();

        Application.isPlaying = false;
        Application.isEditor = true;
        menu.Update();
        wheel.Update();
        Assert.Throws<Exception>(single.Update);

        var items = menu.MenuItems.Objects;
        // Each item is 2 from the centre, and neighbours are 120 degrees apart, whose cosine is
        // -0.5.
        Assert.All(items, i => Assert.Equal(2f, Vector3.Distance(i.position, menu.transform.position), 3));
        Assert.Equal(-0.5f, Vector3.Dot(items[0].position.normalized, items[1].position.normalized), 3);
        // The wheel spaces its items by -360/7 degrees, so item 6 sits at -360 × 6 / 7, about
        // -308.57.
        Assert.Equal(-360f * 6 / 7, wheel.Items[6].GetComponent<SlotMachineItemInfo>().Angle, 2);
    }

    [Fact]
    public void TwoMatchingCardsStayTurnedAndTwoDifferentOnesTurnBack()
    {
        // The drags turn cards 1, 2, 1 and 3 in turn: cards 1 and 2 differ and turn back, then
        // cards 1 and 3 both show Dog A, stay turned and are disabled.
        TestGame.Play("Memory", 9, Drag(0.5f, 660, 700) + Drag(2, 860, 900) + Drag(5, 660, 700) + Drag(6.5f, 1060, 1100));

        var cards = new[] { 1, 2, 3 }.Select(i => TestGame.Get<RotorMenu>("Card " + i)).ToArray();
        Assert.Equal(new[] { "Card 1 Dog A", "Card 2 Cardback", "Card 3 Dog A" }, cards.Select(c => c.MenuItems.Current.name));
        Assert.Equal(new[] { false, true, false }, cards.Select(c => c.Enabled));
    }

    [Fact]
    public void ThePaletteStepsARandomSwatchEvery250MillisecondsWhileTheHostRunsInRealTime()
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        // The fourth argument runs play in real time, so half a second of play takes over 0.45 s
        // of wall clock, and a swatch must be shown within it.
        var log = TestGame.Play("Memory", 0.5f, "", true);

        Assert.True(clock.Elapsed.TotalSeconds > 0.45);
        Assert.Contains("shown Swatch", log);
    }

    [Fact]
    public void StoreButtonsShowNameAndPriceAndOnlyAffordableItemsInStockCanBeClicked()
    {
        TestGame.Load("Store");

        // Each label reads name: price; only the husky button is clickable, the poodle and golden
        // spitz buttons are not.
        Assert.Equal("Husky: 30", TestGame.Get<Text>("Husky Button").text);
        Assert.Equal(new[] { true, false, false }, new[] { "Husky", "Poodle", "Golden Spitz" }.Select(n => TestGame.Get<Button>(n + " Button").interactable));
    }
}
