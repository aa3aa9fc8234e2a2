/*
 * Each fact restarts the game with Game.Menu or Game.Play, drives it with the player's text
 * commands (click, wait, drag, tap), then reads the result from the game's singletons, from UI
 * components found by name, and from printed lines counted by Game.Count. All tests share one
 * process-wide engine state and run one at a time, so each relies on Menu to reset the captured
 * output, the view and any pending delayed bonuses. Timed waits are split around a delay so a test
 * can check the state just before and just after the delay ends.
 */
using RalveDex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, played from the example's start.
/// </summary>
public class JobTests
{
    [Fact]
    public void Menu_SetsTheWindowAndPlayLoadsTheGameAfterTheFade()
    {
        // 800x600 is asked for first so that the assertion shows the menu replacing it with its
        // own 460x720 window.
        Screen.SetResolution(800, 600, false);
        Game.Menu();
        Assert.Equal((460, 720), (Screen.width, Screen.height));

        // 1.4 seconds is short of the fade, so the game loop must not exist yet; the 0.2 added
        // below crosses the delay, which puts the load between 1.4 and 1.6 seconds.
        Game.Do("click Play", "wait 1.4");
        Assert.Equal(1, Game.Count("Sound: Click"));
        Assert.Null(Object.FindObjectOfType<GameLoop>());

        Game.Do("wait 0.2");
        Assert.NotNull(Object.FindObjectOfType<GameLoop>());
        // Count matches whole lines of the captured output, so exactly one Negate line is expected
        // once the game loop exists.
        Assert.Equal(1, Game.Count("Sound: Negate"));
    }

    [Fact]
    public void Menu_QuitQuitsAfterTheDelay()
    {
        Game.Menu();
        // Same 1.4 / 1.6 split as the Play fade: the game must not be quitting at 1.4 seconds and
        // must be quitting by 1.6.
        Game.Do("click Quit", "wait 1.4");
        Assert.False(Application.isQuitting);
        Game.Do("wait 0.2");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void GameStart_AppliesTurnZeroPlacesStartingEventsAndShowsTheSpeechDueNow()
    {
        // Play(false) leaves the welcome speech open, so the view is still Speech when the
        // starting state is read.
        Game.Play(false);

        Assert.Equal(25, Player.Instance.Temperature);
        Assert.Equal("Forest fire", Game.Pin(0).CurrentEvent.EventName);
        Assert.Null(Game.Pin(1).CurrentEvent);
        Assert.Equal("Speech", Game.View);
        Assert.Equal("Welcome, guardian. The planet is in your hands.", Game.Text("SpeechText"));
        Assert.Equal("10000 $", Game.Text("Money"));
        // Slider clamps its value to its range, whose default maximum is 1, so reading 25 also
        // shows the game widened the range.
        Assert.Equal(25, Game.Find<Slider>("Temperature").value);
    }

    [Fact]
    public void Rotate_ADragTurnsThePlanetAndItsPinsWithOneEarthSound()
    {
        Game.Play();
        Vector3 pin = Game.Pin(1).transform.position;

        // A drag from x 100 to x 300 at the same y is horizontal, so it is expected to turn the
        // planet about its y axis.
        Game.Do("drag 100 300 300 300");

        // eulerAngles reads 0 to 360, so a turn below the starting 0 shows up between 180 and 359.
        Assert.InRange(Planet.Instance.transform.eulerAngles.y, 180, 359);
        Assert.NotEqual(pin, Game.Pin(1).transform.position);
        // One Earth sound for the whole drag, not one per pointer movement.
        Assert.Equal(1, Game.Count("Sound: Earth"));
    }

    [Fact]
    public void PinMarkers_ShowOnlyForFacingPinsWithAnEventAndHideInViewsWithoutPins()
    {
        Game.Play();
        // Pin 2 lies behind the planet, as the Pointing test shows, so two pins now carry events
        // but only pin 0 should get a marker.
        Assert.True(PinsManager.Instance.Append(Game.Event("Behind", 2, GameTiming.zero)));
        // A short wait lets the game's update place the markers before they are read.
        Game.Do("wait 0.1");

        PinUI marker = Assert.Single(Object.FindObjectsOfType<PinUI>());
        Vector3 screen = Game.ScreenOf(Game.Pin(0));
        // Only x and y are compared, because the z of WorldToScreenPoint is the depth from the
        // camera.
        Assert.Equal((screen.x, screen.y), (marker.transform.position.x, marker.transform.position.y));
        Assert.True(marker.GetComponent<Image>().enabled);

        // PinDialog is a view without pins, so switching to it turns the marker's Image off.
        UIViews.Instance.ChangeView("PinDialog");
        Assert.False(marker.GetComponent<Image>().enabled);
    }

    [Fact]
    public void OpenPin_ATapOrTheMarkerOpensTheDetailsAndCloseGoesBack()
    {
        Game.Play();

        // The tap goes through the same pointing path that the Pointing test checks, at pin 0's
        // screen point.
        Game.Do(Game.Tap(Game.ScreenOf(Game.Pin(0))));
        Assert.Equal("PinDetails", Game.View);
        Assert.Equal(("Forest fire", "Norland"), (Game.Text("Title"), Game.Text("Country")));
        Assert.Equal("FlagNorland", Game.Find<Image>("CountryIcon").sprite.name);

        Game.Do("click CloseDetails");
        Assert.Equal("Normal", Game.View);
        // After closing, no UIPinDetails can be found at all.
        Assert.Null(Object.FindObjectOfType<UIPinDetails>());

        // The marker click is the second way into the same view.
        Game.Do("click PinMarker");
        Assert.Equal("PinDetails", Game.View);
    }

    [Fact]
    public void Travel_SpendsTheDistanceAsStepsThenShowsTheSpeechesBeforeTheDialog()
    {
        Game.Play();

        // 1.1 seconds lets the walk finish; the later case shows that at 0.5 the player is still
        // on the way.
        Game.Do("click PinMarker", "click Move", "wait 1.1");

        // From (0, 1, 0) to (0, 0, -1): 1.41 units at multiplier 2.
        Assert.Equal(2, GameLoop.Instance.ElapsedSteps);
        // Arrival puts the player exactly on pin 0's world position.
        Assert.Equal(Game.Pin(0).transform.position, Player.Instance.transform.position);
        Assert.Equal("Smoke rises over the forests of Norland.", Game.Text("SpeechText"));

        // The speeches come before the dialog, and closing the last one opens the pin's dialog.
        Game.Do("click CloseSpeech");
        Assert.Equal("PinDialog", Game.View);
        Assert.Equal("The forest of Norland burns. What do we do?", Game.Text("DialogText"));

        // Away from the world origin, the walk stays on the planet's surface.
        Game.Play();
        Game.Do("click PinMarker");
        // Both are moved after the marker click and before Move, so the walk starts at radius 1
        // from the planet's new centre.
        Planet.Instance.transform.position = new Vector3(3, 0, 0);
        Player.Instance.transform.position = new Vector3(3, 1, 0);
        Game.Do("click Move", "wait 0.5");
        // Mid-way the player is still 1 from the centre to three decimals, so the path follows the
        // sphere; a straight chord would pass closer to the centre.
        Assert.Equal(1, (Player.Instance.transform.position - Planet.Instance.transform.position).magnitude, 3);

        // A second Move on the way replaces the first: one arrival, its distance taken from mid-way.
        Game.Play();
        Game.Do("click PinMarker", "click Move", "wait 0.5", "click PinMarker", "click Move", "wait 1.1");
        // The full trip is 1.41 times 2, floored to 2 steps; the shorter rest from mid-way floors
        // to 1.
        Assert.Equal(1, GameLoop.Instance.ElapsedSteps);
        Assert.Equal(1, Game.Count("OK, some speeches to display first... (1)."));
    }

    [Fact]
    public void Dialog_AnAnswerAppliesItsBonusesShowsTheSpeechesAfterSpendsAStepAndFreesThePin()
    {
        Game.Play();
        Game.Do("click PinMarker", "click Move", "wait 1.1", "click CloseSpeech");

        // Button.Click drops clicks on a button that is not interactable, so Answer1 does nothing
        // and money stays at 10000.
        Assert.False(Game.Find<Button>("Answer1").interactable);
        Game.Do("click Answer1");
        Assert.Equal(10000, Player.Instance.Money);

        // Answer2 takes the temperature from 25 to 35.
        Game.Do("click Answer2");
        Assert.Equal(35, Player.Instance.Temperature);
        Assert.Equal("The people will remember this choice.", Game.Text("SpeechText"));
        // The count stays at the travel's 2 while the after-speech is open; the answer's step is
        // only spent when the speech is closed, which gives 3.
        Assert.Equal(2, GameLoop.Instance.ElapsedSteps);

        Game.Do("click CloseSpeech");
        Assert.Equal(3, GameLoop.Instance.ElapsedSteps);
        // With the fire answered, pin 0 holds no event.
        Assert.Null(Game.Pin(0).CurrentEvent);
    }

    [Fact]
    public void Bonuses_AMissedEventCostsItsUnsolvedBonusAndADelayedBonusPaysAfterItsDelay()
    {
        Game.Play();
        Game.SolveFire();
        // From step 3 this trip costs one step, which reaches step 4, when the flood is due.
        Game.Do("click PinMarker", "click Move", "wait 1.1");

        // The flood that the fire's answer added at step 2 reaches Norland two steps later.
        Assert.Equal(4, GameLoop.Instance.ElapsedSteps);
        Assert.Equal("Forgotten flood", Game.Pin(0).CurrentEvent.EventName);

        // Answer1 leaves 8000, and one step later its delayed bonus adds 5000, which gives 13000.
        Game.Do("click Answer1");
        Assert.Equal(8000, Player.Instance.Money);
        // ProcessSteps advances the loop directly, without any travel.
        GameLoop.Instance.ProcessSteps(1);
        Assert.Equal(13000, Player.Instance.Money);
        // Left there for its three steps, the flood costs its damage.
        GameLoop.Instance.ProcessSteps(1);
        // 13000 less the flood's 1000.
        Assert.Equal(12000, Player.Instance.Money);
    }

    [Fact]
    public void Progress_StepsBringTimedEventsNewTurnsDueSpeechesAndVictory()
    {
        Game.Play();
        bool won = false;
        UnityEngine.Events.UnityAction onWin = () => won = true;
        EventsManager.StartListening("Gameplay_Win", onWin);
        // A speech queued for turn 1, step 0, to be shown when the game reaches turn 1.
        GameNotifs.Instance.Add(Program.Asset<Speech>("m_Text", "Turn one"), new GameTiming(1, 0));

        // Three steps bring the river event onto pin 1 while the temperature stays at 25.
        GameLoop.Instance.ProcessSteps(3);
        Assert.Equal("Dry rivers", Game.Pin(1).CurrentEvent.EventName);
        Assert.Equal(25, Player.Instance.Temperature);

        // Two more make step 5, which is where turn 1 starts (CountStepsToTurn(1) is 5): the new
        // turn raises the temperature to 30 and shows the queued speech.
        GameLoop.Instance.ProcessSteps(2);
        Assert.Equal(30, Player.Instance.Temperature);
        Assert.Equal("Turn one", Game.Text("SpeechText"));

        // 5 + 7 reaches step 12 and the win; the extra ProcessSteps(1) leaves ElapsedSteps at 12,
        // so no step runs after the game has ended.
        GameLoop.Instance.ProcessSteps(7);
        GameLoop.Instance.ProcessSteps(1);
        // Removed before asserting, so a failing assertion leaves no handler registered for later
        // tests.
        EventsManager.StopListening("Gameplay_Win", onWin);
        Assert.True(won);
        Assert.Equal(12, GameLoop.Instance.ElapsedSteps);
    }

    [Fact]
    public void Speeches_AConfiguredAvatarIsShiftedAndAnimatedAndCloseShowsTheNextDueSpeech()
    {
        Game.Play(false);
        // GameTiming.zero makes the second speech due at once, and it waits behind the open
        // welcome speech.
        GameNotifs.Instance.Add(Program.Asset<Speech>("m_Text", "Second"), GameTiming.zero);
        Game.Do("wait 0.1");

        UIAvatar avatar = Object.FindObjectOfType<UIAvatar>();
        Assert.Equal(20, avatar.transform.position.y);
        // StartsWith, because the sprite is expected to be one frame of the talk animation.
        Assert.StartsWith("Ralve_Talk", avatar.GetComponent<Image>().sprite.name);

        Game.Do("click CloseSpeech");
        Assert.Equal("Second", Game.Text("SpeechText"));
        // Exactly one speech panel: the next speech replaces the closed one rather than stacking
        // on it.
        Assert.Single(Object.FindObjectsOfType<UISpeech>());
    }

    [Fact]
    public void Views_KeepAHistoryAndRefuseTheSameOrAnUnknownView()
    {
        Game.Play();

        Assert.True(UIViews.Instance.ChangeView("PinDetails"));
        Assert.False(UIViews.Instance.ChangeView("PinDetails"));
        Assert.False(UIViews.Instance.ChangeView("Map"));
        Assert.Equal(2, Game.Count("Warning: ERROR from UIViews.ChangeView() : Intent to load the same view."));
        Assert.Contains("(\"Map\") doesn't exist", Game.Output);

        // Back returns to the view before PinDetails, which is Normal.
        Assert.True(UIViews.Instance.Back());
        Assert.Equal("Normal", Game.View);
    }

    [Fact]
    public void Header_FollowsMoneyAndTemperature()
    {
        Game.Play();

        // +500 and +40 on the starting 10000 and 25 give 10500 and 65; 65 shows the warm planet
        // icon, and 85 after +20 shows the hot one.
        Player.Instance.AddMoney(500);
        Player.Instance.AddTemperature(40);
        Assert.Equal("10500 $", Game.Text("Money"));
        Assert.Equal(65, Game.Find<Slider>("Temperature").value);
        Assert.Equal("PlanetWarm", Game.Find<Image>("PlanetIcon").sprite.name);

        Player.Instance.AddTemperature(20);
        Assert.Equal("PlanetHot", Game.Find<Image>("PlanetIcon").sprite.name);
    }

    [Fact]
    public void Sounds_PlayTheirSources()
    {
        Game.Play();
        // The counts are taken first because Play has already printed sounds such as Click and
        // Negate.
        int clicks = Game.Count("Sound: Click"), negates = Game.Count("Sound: Negate"), owiis = Game.Count("Sound: Owii");

        Click.Play();
        Negate.Play();
        Owii.Play();

        Assert.Equal((clicks + 1, negates + 1, owiis + 1), (Game.Count("Sound: Click"), Game.Count("Sound: Negate"), Game.Count("Sound: Owii")));
    }

    [Fact]
    public void Pointing_GivesTheNearestHitsElementOrEveryHits()
    {
        Game.Play();
        // The rays only test the planet and pin layers.
        int mask = (1 << Program.c_PlanetLayer) | (1 << Program.c_PinLayer);
        Vector3 front = Game.ScreenOf(Game.Pin(0)), behind = Game.ScreenOf(Game.Pin(2));

        Assert.Same(Game.Pin(0), Controller.GetPointedElement<Pin>(front, Mathf.Infinity, mask));
        // From the front the ray passes through pin 0 and then the planet, so there are two
        // colliders.
        Assert.Equal(2, Controller.GetPointedElements<Collider>(front, Mathf.Infinity, mask).Count);
        // Behind the planet, the nearest hit is the planet, which is no pin.
        Assert.Null(Controller.GetPointedElement<Pin>(behind, Mathf.Infinity, mask));
        // Listing every hit, rather than only the nearest, still finds pin 2 behind the planet.
        Assert.Same(Game.Pin(2), Assert.Single(Controller.GetPointedElements<Pin>(behind, Mathf.Infinity, mask)));
    }
}
