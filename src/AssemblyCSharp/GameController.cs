/*
 * Enums for mission progress, tank-drop ratings and message kinds; DropTank sets TankDropStatus
 * from the fuel left at separation.
 */
namespace AssemblyCSharp
{
    [System.Serializable()]
    public enum MissionStatus
    {
        None,
        New,
        InProgress,
        WaitingShow,
        Done
    }

    public enum TankDropStatus
    {
        Perfect = 1,
        Awesome = 2,
        Great = 3,
        Good = 4
    }

    public enum MessageTypes
    {
        LeaveEarth,
        EarhtIsBeatifull,
        MarsRedPlanet
    }
}
