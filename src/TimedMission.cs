using System.Collections;
using UnityEngine;

/// <summary>
/// A mission against the clock: once StartMissionTimer runs, the time left is shown each second and
/// the mission fails when it reaches zero.
/// </summary>
public abstract class TimedMission : Mission
{
    [Header("Timer")]
    public float missionTime = 120f;

    public float TimeLeft { get; private set; }

    protected void StartMissionTimer()
    {
        StartCoroutine(TimerCoroutine());
    }

    private IEnumerator TimerCoroutine()
    {
        TimeLeft = missionTime;
        while (Started && !Finished)
        {
            OnTimerUpdate(TimeLeft);
            if (TimeLeft <= 0)
            {
                FinishMission(false);
                yield break;
            }
            yield return new WaitForSeconds(1);
            TimeLeft -= 1;
        }
    }

    protected virtual void OnTimerUpdate(float time)
    {
        if (ui.timer)
            ui.timer.text = string.Format("{0}:{1:00}", (int)time / 60, (int)time % 60);
    }
}
