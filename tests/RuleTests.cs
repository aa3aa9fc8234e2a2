/*
 * Each fact starts with Game.Play and then checks a rule directly through the game's singletons
 * and helpers. It often uses assets built by Program.Asset and fields set by name with Program.Set
 * or Program.Struct, so a case is checked without playing up to it. Steps advance through
 * GameLoop.ProcessSteps, from a start of 10000 money and 25 degrees.
 */
using RalveDex;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, related cases together.
/// </summary>
public class RuleTests
{
    [Fact]
    public void Timing_ClampsTheTurnIndexAndReadsZeroPastTheLastTurn()
    {
        Game.Play();
        GameSettings settings = GameSettings.Instance;

        // -1 reads 0 steps, turn 1 starts at step 5, and 7, past the turns, reads 10.
        Assert.Equal(0, settings.CountStepsToTurn(-1));
        Assert.Equal(5, settings.CountStepsToTurn(1));
        Assert.Equal(10, settings.CountStepsToTurn(7));
        // Step 7 is 2 steps into turn 1, which starts at step 5.
        Assert.True(settings.GetGameTimingAt(7).IsSame(new GameTiming(1, 2)));
        Assert.Equal((1, 2), (settings.GetGameTimingAt(7).Turns, settings.GetGameTimingAt(7).Steps));
        // Step 15, past the last turn, reads (0, 0) rather than a clamped timing.
        Assert.Equal((0, 0), (settings.GetGameTimingAt(15).Turns, settings.GetGameTimingAt(15).Steps));
    }

    [Fact]
    public void Pins_RefuseADuplicateIdAnUnknownTargetAndASecondEvent()
    {
        Game.Play();
        Pin first = Game.Pin(0);

        // A new pin that also has ID 0 is logged as a duplicate, and lookups keep returning the
        // first pin.
        new GameObject("Twin").AddComponent<Pin>();
        Assert.Contains("Two pins has the same ID (PinNorland / Twin, ID = 0)", Game.Output);
        Assert.Same(first, Game.Pin(0));

        // Pin 7 does not exist, and pin 0 already holds the fire, so both events are refused and
        // the fire stays.
        Assert.False(PinsManager.Instance.Append(Game.Event("Lost", 7, GameTiming.zero)));
        Assert.False(first.AppendEvent(Game.Event("Second", 0, GameTiming.zero)));
        Assert.Equal("Forest fire", first.CurrentEvent.EventName);
    }

    [Fact]
    public void Player_KeepsMoneyAndTemperatureInBoundsAndLosesAtTheTop()
    {
        Game.Play();
        Player player = Player.Instance;

        // Money stops at 0 on the way down; with m_UseMaxMoney set it stops at 100000 on the way
        // up.
        player.AddMoney(-20000);
        Assert.Equal(0, player.Money);
        Program.Set(player, "m_UseMaxMoney", true);
        player.AddMoney(200000);
        Assert.Equal(100000, player.Money);

        player.AddTemperature(-50);
        Assert.Equal(0, player.Temperature);
        // Temperature stays between 0 and 100; reaching 100 loses the game, after which
        // ProcessSteps runs no step and ElapsedSteps stays 0.
        player.AddTemperature(150);
        Assert.Equal(100, player.Temperature);
        Assert.Contains("GAME OVER", Game.Output);
        GameLoop.Instance.ProcessSteps(1);
        Assert.Equal(0, GameLoop.Instance.ElapsedSteps);
    }

    [Fact]
    public void DialogAnswer_IsAvailableOnlyWhileEveryBonusCanHappen()
    {
        Game.Play();

        // A cost of 10000 is exactly the starting money, so the answer is available; 10001 cannot
        // be paid, and one impossible bonus blocks the whole answer.
        Assert.True(Answer(Program.Asset<BonusMoney>("m_MoneyValue", -10000)).IsAvailable());
        Assert.False(Answer(Program.Asset<BonusTemperature>(), Program.Asset<BonusMoney>("m_MoneyValue", -10001)).IsAvailable());
    }

    static DialogAnswer Answer(params Bonus[] _Bonuses)
    {
        // Answer() with no arguments passes an empty array as m_Bonus.
        return (DialogAnswer)Program.Struct(typeof(DialogAnswer), "m_Bonus", _Bonuses);
    }

    [Fact]
    public void DelayedBonuses_RepeatEveryPeriodForTheirDurationOrForever()
    {
        Game.Play();
        Program.Asset<BonusMoney>("m_MoneyValue", 1, "m_Repeat", true, "m_RepeatTiming", new GameTiming(0, 2), "m_Permanent", false, "m_Duration", new GameTiming(0, 6)).Use();
        Program.Asset<BonusMoney>("m_MoneyValue", 100, "m_Repeat", true, "m_RepeatTiming", new GameTiming(0, 2)).Use();
        // Use pays nothing at once; the first payment comes after the period.
        Assert.Equal(10000, Player.Instance.Money);

        // Over 8 steps the permanent bonus pays at steps 2, 4, 6 and 8, which makes 400.
        GameLoop.Instance.ProcessSteps(8);

        // The limited one pays at steps 2 and 4 and ends at step 6; the permanent one pays every 2 steps.
        Assert.Equal(10000 + 2 + 400, Player.Instance.Money);
    }

    [Fact]
    public void Bonuses_AStepsBonusAdvancesTheGameAndANotificationBonusShowsItsSpeechOnTime()
    {
        Game.Play();
        Game.SolveFire();
        Game.Do("click PinMarker", "click Move", "wait 1.1", "click Answer2");

        // Steps 5 and 6 from the bonus, 7 from the answer; the fire's notification was due at turn 1.
        Assert.Equal(7, GameLoop.Instance.ElapsedSteps);
        // Step 7 falls in turn 1, which starts at step 5, so the notification due at turn 1 is the
        // speech on screen.
        Assert.Equal("A storm is coming from the sea.", Game.Text("SpeechText"));
    }

    [Fact]
    public void Events_TriggerAfterTheirTimingAndApplyTheUnsolvedBonusOnlyWhenLeftOnTheirPin()
    {
        Game.Play();
        Bonus[] cost = { Program.Asset<BonusMoney>("m_MoneyValue", -1000) };
        // Both events reach their pins one step after being added, and each costs 1000 two steps
        // later unless it is answered.
        GameEventsManager.Instance.Add(Game.Event("Answered", 1, new GameTiming(0, 1), "m_UnsolvedDelay", new GameTiming(0, 2),
            "m_UnsolvedBonus", cost, "m_Dialog", Program.Asset<Dialog>("m_Answer1", Answer())));
        GameEventsManager.Instance.Add(Game.Event("AnsweredLast", 2, new GameTiming(0, 1), "m_UnsolvedDelay", new GameTiming(0, 2),
            "m_UnsolvedBonus", cost, "m_Dialog", Program.Asset<Dialog>("m_Answer1", Answer())));
        GameLoop.Instance.ProcessSteps(1);
        // Answering pin 1's event frees the pin.
        Game.Pin(1).ValidateAnswer(1);
        Assert.Null(Game.Pin(1).CurrentEvent);
        // The answer's own step is AnsweredLast's unsolved step 3.
        Game.Pin(2).ValidateAnswer(1);

        // Added at step 3, one step later it is on its pin.
        GameEvent missed = Game.Event("Missed", 2, new GameTiming(0, 1), "m_UnsolvedDelay", new GameTiming(0, 3), "m_UnsolvedBonus", cost);
        GameEventsManager.Instance.Add(missed);
        GameLoop.Instance.ProcessSteps(1);
        Assert.Equal("Dry rivers", Game.Pin(1).CurrentEvent.EventName);
        Assert.Same(missed, Game.Pin(2).CurrentEvent);
        // Still 10000, because neither answered event charged its cost.
        Assert.Equal(10000, Player.Instance.Money);

        // Steps 5 and 6 leave money alone; at step 7, three steps after Missed reached its pin,
        // the 1000 is taken.
        GameLoop.Instance.ProcessSteps(2);
        Assert.Equal(10000, Player.Instance.Money);
        GameLoop.Instance.ProcessSteps(1);
        Assert.Equal(9000, Player.Instance.Money);
    }

    [Fact]
    public void Distance_IsScaledAndFlooredAndZeroForAnUnknownPin()
    {
        Game.Play();

        // From the start at (0, 1, 0), pin 0 is 1.41 units away, which times 2 floors to 2; pin 9
        // is unknown and reads 0.
        Assert.Equal(2, GameHelpers.DistancePlayerPin(0));
        Assert.Equal(0, GameHelpers.DistancePlayerPin(9));
    }

    [Fact]
    public void Views_WithoutTheirFlagsNeitherTurnThePlanetNorOpenPins()
    {
        Game.Play();
        // A tap at (20, 20) opens nothing, so the view stays Normal.
        Game.Do(Game.Tap(new Vector3(20, 20, 0)));
        Assert.Equal("Normal", Game.View);

        Game.Do("click PinMarker");
        // In PinDetails the drag and the tap are both ignored: the planet does not turn, no Earth
        // sound plays, and there is still a single details panel.
        Game.Do("drag 100 300 300 300", Game.Tap(Game.ScreenOf(Game.Pin(0))));

        Assert.Equal(0, Planet.Instance.transform.eulerAngles.y);
        Assert.Equal(0, Game.Count("Sound: Earth"));
        Assert.Single(Object.FindObjectsOfType<UIPinDetails>());
    }
}
