/*
 * Room kinds with explicit values; UNDEFINED is 0, so it is the default.
 */
using UnityEngine;

public enum RoomType
{
    UNDEFINED = 0,
    FREE_RIDE = 1,
    SPRINT_RACE = 2,
    LAP_RACE = 3,
    PURSUIT = 4,
    TIME_TRIAL = 5,
    GENERIC = 6,
}
