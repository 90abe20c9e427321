/*
 * Turns game events into Play Games achievements and leaderboard scores. Handlers are attached in
 * OnEnable and removed in OnDisable, so a disabled component receives nothing and re-enabling it
 * adds no duplicate handlers.
 */
using System;
using UnityEngine;

public class PlayGamesAchievements : MonoBehaviour{
	void OnEnable(){
		GlobalEvents.onMissionEnd += GlobalEvents_onMissionEnd;
		GlobalEvents.onWorldItemPickedUp += GlobalEvents_onWorldItemPickedUp;
		GlobalEvents.onRefuelCarInGasStation += GlobalEvents_onRefuelCarInGasStation;
	}
	void OnDisable(){
		GlobalEvents.onMissionEnd -= GlobalEvents_onMissionEnd;
		GlobalEvents.onWorldItemPickedUp -= GlobalEvents_onWorldItemPickedUp;
		GlobalEvents.onRefuelCarInGasStation -= GlobalEvents_onRefuelCarInGasStation;
	}

	void GlobalEvents_onRefuelCarInGasStation(){
		PlayGamesInstance.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_REFUEL");
	}
	void GlobalEvents_onWorldItemPickedUp (WorldPickupItem arg){
		// Counts PoliceBlinkerPickup and any subclass of it.
		if (arg is PoliceBlinkerPickup) {
			PlayGamesInstance.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_POLICE");
		}
	}

	void GlobalEvents_onMissionEnd (Mission arg1, bool arg2){
		// The exact type must match, so subclasses of MultiplayerRace are skipped; arg2 gates each
		// reward, and the mission id picks the leaderboard and achievement.
		if (arg1.GetType () == typeof(MultiplayerRace) ) {
			switch (arg1.missionID) {
			case "race_desert":
				if(arg2){
					// Seconds become milliseconds, so a best time of 12.5 reports a score of 12500.
					PlayGamesInstance.Instance.ReportScore("YOUR_LEADERBOARD_ID_DESERT_RACE", (long)(((MultiplayerRace)arg1).BestTime *TimeSpan.TicksPerSecond/TimeSpan.TicksPerMillisecond));
					PlayGamesInstance.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_RACE_DESERT");
				}
				break;
			case "race_waterfront":
				if(arg2){
					PlayGamesInstance.Instance.ReportScore("YOUR_LEADERBOARD_ID_WATERFRONT_RACE", (long)(((MultiplayerRace)arg1).BestTime *TimeSpan.TicksPerSecond/TimeSpan.TicksPerMillisecond));
					PlayGamesInstance.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_RACE_WATERFRONT");
				}
				break;
			}
		}
		// Also checked by exact type, separately from the race branch.
		if (arg1.GetType () == typeof(GirlMission) && arg2) {
			PlayGamesInstance.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_GIRL");
		}
	}
}
