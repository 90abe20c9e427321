/*
 * A component whose OnEnable does nothing.
 */
using UnityEngine;

public class PlayGamesObject : MonoBehaviour {
	void OnEnable(){
	}
}
