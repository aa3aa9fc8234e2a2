using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using RalveDex;
using UnityEngine;
using Xunit;

// The game's state is the engine's, one for the whole process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the example's start, as a player at the host does.
/// </summary>
static class Game
{
    static StringWriter s_Output = new StringWriter();

    /// <summary>
    /// The view that UIViews last changed to.
    /// </summary>
    public static string View;

    static Game()
    {
        ViewEventsManager.StartListening("UI_ChangeViewSuccess", _View => View = _View.viewName);
    }

    /// <summary>
    /// Launches at the menu, with what the game prints captured.
    /// </summary>
    public static void Menu()
    {
        s_Output = new StringWriter();
        Console.SetOut(s_Output);
        // The bonus manager lives as long as the process: what an earlier test left waiting must not apply here.
        ((IList)typeof(DelayedBonusManager).GetField("m_BonusTimers", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(DelayedBonusManager.Instance)).Clear();
        View = null;
        Program.Start();
    }

    /// <summary>
    /// Plays into the game; by default the welcome speech is closed, which leaves the Normal view.
    /// </summary>
    public static void Play(bool _CloseWelcome = true)
    {
        Menu();
        Do("click Play", "wait 1.6");
        if (_CloseWelcome) Do("click CloseSpeech");
    }

    /// <summary>
    /// Travels to pin 0 and answers its dialog with the second answer: the game is then at step 3,
    /// the river event on pin 1.
    /// </summary>
    public static void SolveFire()
    {
        Do("click PinMarker", "click Move", "wait 1.1", "click CloseSpeech", "click Answer2", "click CloseSpeech");
    }

    public static void Do(params string[] _Commands)
    {
        foreach (string command in _Commands) Program.Execute(command);
    }

    public static string Output { get { return s_Output.ToString(); } }

    public static int Count(string _Line)
    {
        return Output.Split(Environment.NewLine).Count(l => l == _Line);
    }

    public static T Find<T>(string _Name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == _Name || c.name == _Name + "(Clone)");
    }

    public static string Text(string _Name)
    {
        return Find<UnityEngine.UI.Text>(_Name).text;
    }

    public static Pin Pin(int _ID)
    {
        return PinsManager.Instance.GetPinByID(_ID);
    }

    public static Vector3 ScreenOf(Pin _Pin)
    {
        return Camera.main.WorldToScreenPoint(_Pin.transform.position);
    }

    public static string Tap(Vector3 _Screen)
    {
        return string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", _Screen.x, _Screen.y);
    }

    public static GameEvent Event(string _Name, int _Pin, GameTiming _Timing, params object[] _Fields)
    {
        GameEvent gameEvent = Program.Asset<GameEvent>("m_EventName", _Name, "m_TargetPin", _Pin, "m_TriggerTiming", _Timing);
        Program.Set(gameEvent, _Fields);
        return gameEvent;
    }
}
