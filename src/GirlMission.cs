/// <summary>
/// Bring the player from its start trigger to its end trigger.
/// </summary>
public class GirlMission : Mission
{
    protected override void OnMissionDisable()
    {
    }

    protected override void OnMissionReset()
    {
    }

    protected override void OnReward()
    {
    }
}
