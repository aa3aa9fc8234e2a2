/// <summary>
/// Holds string constants naming events, grouped by prefix into gameplay, player, pins and UI; as
/// const values they are copied into each referencing assembly at compile time, so edits need those
/// rebuilt.
/// </summary>
public class EventsList {
    public const string c_Step = "Gameplay_Step";
    public const string c_Lose = "Gameplay_Lose";
    public const string c_Win = "Gameplay_Win";
    public const string c_EarnMoney = "Gameplay_EarnMoney";
    public const string c_EarnTemperature = "Gameplay_EarnTemperature";

    public const string c_PlayerStartMove = "Player_StartMove";
    public const string c_PlayerEndMove = "Player_EndMove";

    public const string c_AppendEventOnPin = "Pins_AppendEvent";
    public const string c_Turn = "Gameplay_Trun";
    public const string c_ChangeView = "UI_ChangeViewSuccess";
}
