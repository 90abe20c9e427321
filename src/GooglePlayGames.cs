/*
 * Wraps Google Play Games sign-in, scores, achievements and their UI behind an abstract set of
 * operations. PlayGamesInstance is a singleton that survives scene loads; on creation it connects
 * if autoConnect is set, and listeners learn the sign-in result through onAuthResult. Report calls
 * are dropped unless the local user is authenticated, and their outcomes are only logged. Show
 * calls try to connect first when not authenticated.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

/// <summary>
/// Declares the operations with no implementation; PlayGamesInstance below is the subclass that
/// implements them.
/// </summary>
public abstract class PlayGamesBehaviour : MonoBehaviour {

	#region Public Methods

	public abstract void Connect();

	public abstract void ReportScore(string board, long score);

	public abstract void ReportProgress(string achievement, double progress);

	public abstract void IncrementAchievement(string achievement, int steps = 1);

	public abstract void UnlockAchievement(string achievement);

	public abstract void ShowLeaderboard(string board);

	public abstract void ShowLeaderboards();

	public abstract void ShowAchievements();

	public abstract void SignOut();

	#endregion

}

public class PlayGamesInstance : PlayGamesBehaviour {

	public delegate void AuthResultDelegate(bool result);

	/// <summary>
	/// Set in Awake by the first instance; later copies leave it unchanged.
	/// </summary>
	public static PlayGamesInstance Instance { get; protected set; }

	/// <summary>
	/// Static, so subscribers need no instance reference; raised with the success flag from the
	/// Authenticate callback in Connect.
	/// </summary>
	public static event AuthResultDelegate onAuthResult;
	/// <summary>
	/// Controls both the startup connection and the reconnect attempt made by the Show methods.
	/// </summary>
	public bool autoConnect = true;

	#region Public methods

	private void Awake() {

		// Any later copy destroys its whole GameObject, so only the first instance stays alive.
		if (Instance) {
			Destroy(gameObject);
		}
		else {
			DontDestroyOnLoad(gameObject);
			Instance = this;
			Initialize();
		}
	}

	/// <summary>
	/// Returns whether a connection attempt was started; the Show methods stop when this is false.
	/// </summary>
	private bool Initialize() {
		if (autoConnect) {
			Connect();
		}
		return autoConnect;
	}

	public override void Connect() {
		// Activate makes Play Games the active Social platform, so the Social.localUser calls
		// below go through it.
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
			Debug.LogFormat("Connection to PlayGames result : {0}", success);
			if (onAuthResult != null)
				onAuthResult(success);
		});
	}

	public override void ReportProgress(string achievement, double progress) {

		// When not authenticated, nothing is sent or queued.
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.ReportProgress(achievement, progress, (bool success) => {
				Debug.LogFormat("Report progress {0} of achievement {1} - result:{2}", progress, achievement, success);
			});
		}

	}

	public override void ReportScore(string board, long score) {
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.ReportScore(score, board, (bool success) => {
				Debug.LogFormat("Report score {0} of leaderboard {1} - result:{2}", score, board, success);
			});
		}
	}

	public override void IncrementAchievement(string achievement, int steps = 1) {
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.IncrementAchievement(achievement, steps, (bool result) => {
				Debug.LogFormat("Increment achievement {0} on {1} step(s) - result:{2}", achievement, steps, result);
			});
		}
	}

	public override void UnlockAchievement(string achievement) {
		if (Social.localUser.authenticated) {
			// Unlocking is done by reporting progress 100, which is the full value.
			PlayGamesPlatform.Instance.ReportProgress(achievement, 100, (bool result) => {
				Debug.LogFormat("Unlock achievement {0} - result: {1}", achievement, result);
			});
		}
	}

	public override void ShowAchievements() {
		// When not authenticated and autoConnect is on, Connect runs, and the UI is shown without
		// waiting for its callback. With autoConnect off, nothing is shown.
		if (!Social.localUser.authenticated && !Initialize()) {
			return;
		}

		Social.ShowAchievementsUI();
	}

	public override void ShowLeaderboard(string board) {
		if (!Social.localUser.authenticated && !Initialize()) {
			return;
		}

		PlayGamesPlatform.Instance.ShowLeaderboardUI(board);
	}

	public override void ShowLeaderboards() {
		if (!Social.localUser.authenticated && !Initialize()) {
			return;
		}

		Social.ShowLeaderboardUI();
	}

	public override void SignOut() {

		// Sign-out is skipped when no user is authenticated.
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.SignOut();
		}

	}
	#endregion
}
