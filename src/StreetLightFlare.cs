/*
 * Fades a LensFlare by its distance to the active camera and switches the flare off while its
 * parent renderer is not visible. Visibility events from RenderVisibility enable or disable this
 * component, and OnEnable and OnDisable switch the flare to match. The camera comes from the
 * parent StreetLightsController, or from any camera found in the scene as a fallback.
 */
using UnityEngine;

[RequireComponent(typeof(LensFlare))]
public class StreetLightFlare : MonoBehaviour{
	public bool fade = true;

	public float brightness = 1f;
	public float maxDistance = 200f;

	private Camera cam;
	private Transform camTransform;

	public LensFlare flare { get; internal set;}
	private Transform self;
	private float distance;

	private RenderVisibility rendererVisibility;
	private bool IsVisible = false;

	private StreetLightsController controller;

	void Awake () {
		self = transform;
		flare = GetComponent<LensFlare>();
		controller = GetComponentInParent<StreetLightsController>();
		// The flare starts off; OnEnable, which follows Awake on an enabled component, turns it
		// on.
		flare.enabled = false;
		flare.brightness = brightness;
		//Optimization
		Renderer rnd = GetComponentInParent<Renderer>();
		// RenderVisibility is added to the renderer when missing so that changes reach
		// OnVisibilityChanged; without a parent renderer IsVisible stays false, and the first
		// LateUpdate disables this component.
		if (rnd) {
			IsVisible = rnd.isVisible;
			rendererVisibility = rnd.GetComponent<RenderVisibility>();
			if(!rendererVisibility){
				rendererVisibility = rnd.gameObject.AddComponent<RenderVisibility>();
			}
			rendererVisibility.onVisibilityChanged += OnVisibilityChanged;
		}
		UpdateCurrentCamera ();
	}
	void OnVisibilityChanged (bool isVisible) {
		enabled = isVisible;
		IsVisible = isVisible;
	}
	void OnEnable(){
		flare.enabled = true;
	}
	void OnDisable(){
		flare.enabled = false;
	}

	public void RefreshFlare(){
		if (!self || !camTransform)
			return;
		distance = (self.position - camTransform.position).magnitude;
		// Brightness falls linearly to zero at maxDistance: with brightness 1 and maxDistance 200,
		// a distance of 50 gives 0.75, and any distance from 200 on gives 0.
		float distanceFactor = 1-Mathf.Clamp01(distance / maxDistance);
		flare.brightness = brightness * distanceFactor;
	}
	void LateUpdate () {
		if (!IsVisible) {
			enabled = false;
		}
		if (fade) {
			UpdateCurrentCamera ();
			RefreshFlare ();
		}
	}
	void UpdateCurrentCamera () {
		if (controller) {
			cam = controller.activeCamera;
			camTransform = controller.activeCameraTransform;
		}
		// The camera is replaced by any found camera when it is missing or inactive.
		if (cam == null || !cam.gameObject.activeSelf || !cam.gameObject.activeInHierarchy){
			cam = FindObjectOfType<Camera>();
			camTransform = cam.transform;
		}
	}
}
