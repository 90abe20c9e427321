/*
 * Implements PlayGamesBehaviour by forwarding each call to the PlayGamesInstance singleton. Every
 * call checks the instance first and is skipped when none exists.
 */
using UnityEngine;

public class PlayGamesInstanceHelper : PlayGamesBehaviour{
	public string connectedLeaderboard;

	public override void Connect(){
		if (PlayGamesInstance.Instance) {
			PlayGamesInstance.Instance.Connect();
		}
	}
	public override void IncrementAchievement(string achievement, int steps = 1){
		if (PlayGamesInstance.Instance) {
			PlayGamesInstance.Instance.IncrementAchievement(achievement,steps);
		}
	}
	public override void ReportProgress(string achievement, double progress){
		if (PlayGamesInstance.Instance) {
			PlayGamesInstance.Instance.ReportProgress(achievement,progress);
		}
	}
	public override void ReportScore(string board, long score){
		if (PlayGamesInstance.Instance) {
			PlayGamesInstance.Instance.ReportScore(board,score);
		}
	}
	public override void ShowAchievements(){
		if (PlayGamesInstance.Instance) {
			PlayGamesInstance.Instance.ShowAchievements();
		}
	}
	public override void ShowLeaderboard(string board){
		if (PlayGamesInstance.Instance) {
			PlayGamesInstance.Instance.ShowLeaderboard (board);
		}
	}
	/// <summary>
	/// This overload takes no argument and opens the board named by connectedLeaderboard.
	/// </summary>
	public void ShowLeaderboard(){
		ShowLeaderboard (connectedLeaderboard);
	}
	public override void UnlockAchievement(string achievement){
		if (PlayGamesInstance.Instance) {
			PlayGamesInstance.Instance.UnlockAchievement(achievement);
		}
	}
	public override void SignOut(){
		if (PlayGamesInstance.Instance) {
			PlayGamesInstance.Instance.SignOut();
		}
	}
	public override void ShowLeaderboards(){
		if (PlayGamesInstance.Instance) {
			PlayGamesInstance.Instance.ShowLeaderboards();
		}
	}
}
