/*
 * Controls the street light flares below it. Enabling or disabling the controller activates or
 * deactivates every child StreetLightFlare object, inactive ones included, while enableFaders is
 * set. It also keeps a current camera for the flares to read and looks for a new one in
 * FixedUpdate when that camera is missing or inactive.
 */
using System.Collections;
using RALNEDEX;
using UnityEngine;

public class StreetLightsController : MonoBehaviour {
	[Space]
	public float brightness = 1f;
	public float maxDistance = 100f;

	public bool enableFaders = true;

	public Flare flare;
	public Color color;

	public Camera activeCamera {
		get;
		private set;
	}

	public Transform activeCameraTransform {
		get;
		private set;
	}

	void Awake () {
		// Lights start off in Awake; OnEnable then turns them on if the controller is enabled.
		SetLightsEnabled (false);
		UpdateCurrentCamera ();
	}

	void FixedUpdate(){
		UpdateCurrentCamera ();
	}

	void OnEnable () {
		SetLightsEnabled (true);
	}
	void OnDisable () {
		SetLightsEnabled (false);
	}

	public void SetLightsEnabled (bool enabled){
		foreach (StreetLightFlare flare in GetComponentsInChildren<StreetLightFlare>(true)) {
			// With enableFaders off, flares are deactivated whatever enabled says.
			flare.gameObject.SetActive (enableFaders && enabled);
			flare.RefreshFlare ();
		}
	}

	void UpdateCurrentCamera () {
		if (activeCamera == null || !activeCamera.gameObject.activeSelf || !activeCamera.gameObject.activeInHierarchy) {
			activeCamera = FindObjectOfType<Camera>();
			activeCameraTransform = activeCamera.transform;
		}
	}

	IEnumerator EnableFlaresCoroutine(bool enabled){
		yield return null;
		foreach (StreetLightFlare flare in GetComponentsInChildren<StreetLightFlare>(true)) {
			flare.enabled = enableFaders && enabled;
			flare.RefreshFlare ();
		}
	}
}
