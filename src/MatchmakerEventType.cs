/// <summary>
/// Network events that Mission passes to OnMatchmakerEvent, each with its own argument.
/// </summary>
public enum MatchmakerEventType
{
    CONNECTED,
    ROOM_JOINED,
    PLAYER_CONNECTED,
    CONNECTION_LOST,
    DISCONNECTED
}
