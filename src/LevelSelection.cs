/*
 * Tracks the chosen level toggle and loads that scene, passing the online flag through
 * SceneTransaction.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour{

	public Button startButton;

	public int SelectedLevel {
		get; set; }

	public bool Online {
		get; set; }

	public void LoadSelectedLevel () {
		// The transaction is cleared before the online flag is put, so earlier entries are
		// dropped.
		SceneTransaction.Instance.Clear ().Put ("online", Online);
		RALNEDEX.SceneLoader.LoadScene (SelectedLevel, true,true, LoadSceneMode.Single);
	}

	void OnEnable () {
		// Every toggle is reset, inactive ones included, and start stays disabled until
		// OnLevelSelected runs.
		foreach (Toggle toggle in GetComponentsInChildren<Toggle>(true)) {
			toggle.isOn = false;
		}
		startButton.interactable = false;
	}

	public void OnLevelSelected (int level, bool online) {
		startButton.interactable = true;
		SelectedLevel = level;
		Online = online;
	}
}
