/*
 * While enabled, shows its object as an icon on its main map and on any additional maps,
 * registering through ProjectTransform and removing through StopTransformProjection. Awake runs
 * before OnEnable, so the main map fallback is resolved before the first projection.
 */
using UnityEngine;

[RequireComponent(typeof(Transform))]
public class MapProjectable : MonoBehaviour {

	[Header("Maps")]
	public InteractiveMap mainMap;
	public Sprite icon;

	[Header("Config")]
	public bool holdInMap;
	public InteractiveMap[] additionalMaps = new InteractiveMap[0];

	[Header("Icon")]
	public Gradient color = new Gradient ();
	public float scale = 1f;

	public Transform selfTransform { get; internal set;}
	public bool IsProjected { get; private set; }

	void Awake () {
		// Without an assigned map, the first InteractiveMap found in the scene is used.
		if (!mainMap) {
			mainMap = FindObjectOfType<InteractiveMap>();
		}
		selfTransform = transform;
	}

	protected virtual void OnEnable (){
		Project ();
	}

	protected virtual void OnDisable (){
		StopProjection ();
	}

	private void Project (InteractiveMap map) {
		if (map) {
			GameObject go = map.ProjectTransform (this);
			UnityEngine.UI.Image image = go.GetComponent<UnityEngine.UI.Image>();
			// The map's RefreshMap later replaces this scale with legend scale times scale.
			go.transform.localScale = new Vector3(scale, scale, scale);
			if(!image){
				image = go.gameObject.AddComponent<UnityEngine.UI.Image>();
			}
			// The icon takes the gradient's end colour.
			image.color = color.Evaluate (1f);
			image.sprite = icon;
		}
	}

	private void StopProjection (InteractiveMap map) {
		if (map) {
			map.StopTransformProjection (this);
		}
	}

	protected void Project () {
		Project (mainMap);
		foreach (InteractiveMap map in additionalMaps) {
			Project (map);
		}
		IsProjected = true;
	}
	protected void StopProjection () {
		StopProjection (mainMap);
		foreach (InteractiveMap map in additionalMaps) {
			StopProjection (map);
		}
		IsProjected = false;
	}
}
