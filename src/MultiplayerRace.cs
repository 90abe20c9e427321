using UnityEngine;

/// <summary>
/// A race against the clock from its start trigger to its end trigger; BestTime is the fastest
/// finish in seconds, kept by missionID (0 until one).
/// </summary>
public class MultiplayerRace : TimedMission
{
    public float BestTime
    {
        get { return PlayerPrefs.GetFloat(string.Format("{0}_best_time", missionID), 0); }
        private set { PlayerPrefs.SetFloat(string.Format("{0}_best_time", missionID), value); }
    }

    protected override void OnMissionStart()
    {
        base.OnMissionStart();
        StartMissionTimer();
    }

    protected override void OnMissionEnd(bool success)
    {
        base.OnMissionEnd(success);

        float time = missionTime - TimeLeft;
        if (success && (BestTime <= 0 || time < BestTime))
            BestTime = time;
    }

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
