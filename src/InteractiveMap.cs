/*
 * Draws a minimap by mapping world positions onto a map image through two calibration points, each
 * pairing a world transform with a point on the map. OnEnable measures the calibration rectangle
 * in both spaces. Then RefreshMap runs from Update or FixedUpdate, projects the target and every
 * registered MapProjectable through CalculateScreenPosition, and places the map, the player marker
 * and the icons. Zoom steps by powers of two and a coroutine animates it; its inverse scales the
 * legend icons. Dragging pans a clamped offset that STATIC mode uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RALNEDEX;

public class InteractiveMap : MonoBehaviour{
	public Transform target;

	[Space]
	public Sprite mapSprite;
	public MapType type = MapType.STATIC;

	[Header("Zoom")]
	public int maxZoomFactor = 10;

	[Space]
	public float zoomSpeed = 1f;
	public float moveSpeed = 1f;
	public float maxOffset = 200f;

	[Space]
	public float zoomTime = 0.2f;

	[Header("Navigation points")]
	public GPSPoint bottomLeft;
	public GPSPoint topRight;

	[Header("Player position")]
	public Vector3 rotationOffset = Vector3.zero;

	[Space]
	public RectTransform[] legendIcons = new RectTransform[0];
	private Dictionary<MapProjectable,RectTransform> mapObjects = new Dictionary<MapProjectable,RectTransform>();

	[Header("UI")]
	public RectTransform maskRect;
	public RectTransform minimapRect;
	public RectTransform positionRect;
	[Header("Other map objects")]
	public RectTransform container;
	public GameObject objectTemplate;
	public int defaultZoomFactor = 0;


	//Calculation Points
	private Vector3 bottomRight3d;
	private Vector3 bottomRight2d;

	//Canvas
	private Canvas canvas;

	//Calculation vars
	// Scale spatial proportion
	private float xDistance3d;
	private float xDistance2d;
	private float yDistance3d;
	private float yDistance2d;

	private float zoomFactor = 1f;
	/// <summary>
	/// Setting the zoom sets mapScale to it on every axis and legendScale to its inverse, so legend
	/// icons keep their on-screen size: a zoom of 4 gives a map scale of 4 and a legend scale of
	/// 0.25.
	/// </summary>
	public float ZoomFactor {get{
			return this.zoomFactor;}
		set{
			zoomFactor = value;
			this.legendZoomFactor = 1/zoomFactor;
			mapScale.x = zoomFactor;
			mapScale.y = zoomFactor;
			mapScale.z = zoomFactor;

			legendScale.x = this.legendZoomFactor;
			legendScale.y = this.legendZoomFactor;
			legendScale.z = this.legendZoomFactor;
		}
	}
	private float legendZoomFactor = 1f;

	private Vector3 mapScale = Vector3.zero;
	private Vector3 legendScale = Vector3.zero;

	//Smooth vars
	private Vector3 targetScreenPosition;
	private int zoomPow;
	private float targetZoom = 1f;
	private bool moveToPlayerPosition;

	[Header("Controls")]
	public Vector2 offset;
	[Space]
	public bool calculateOnFixedUpdate;
	/// <summary>
	/// CreatePoints must fill the bottom-right corners before the spans are measured from them, and
	/// the zoom must be set before RefreshMap reads mapScale and legendScale.
	/// </summary>
	void OnEnable () {
		CreatePoints ();

		//Scale
		xDistance3d = Mathf.Abs (bottomRight3d.x - bottomLeft.pos3d.x);
		yDistance3d = Mathf.Abs (topRight.pos3d.z - bottomRight3d.z);

		xDistance2d = Mathf.Abs (bottomRight2d.x - bottomLeft.pos2d.x);
		yDistance2d = Mathf.Abs (topRight.pos2d.y - bottomRight2d.y);
		zoomPow = defaultZoomFactor;

		// The starting zoom is 2 to the power of defaultZoomFactor, e.g. 3 gives 8; it is not
		// clamped to maxZoomFactor here.
		ZoomFactor = Mathf.Pow (2, zoomPow);
		targetZoom = ZoomFactor;

		offset = Vector2.zero;
		// Makes the next RefreshMap set offset so the target starts centred.
		moveToPlayerPosition = true;

		canvas = GetComponentInParent<Canvas>();

		RefreshTarget ();
	}

	void CreatePoints () {
		// The missing corner takes its x from topRight and its depth (z in the world, y on the
		// map) from bottomLeft.
		bottomRight3d = new Vector3 (topRight.pos3d.x, topRight.pos3d.y, bottomLeft.pos3d.z);
		bottomRight2d = new Vector3 (topRight.pos2d.x, bottomLeft.pos2d.y, bottomLeft.pos2d.z);
	}

	/// <summary>
	/// Keeps one icon per projectable: the first call instantiates the template under container and
	/// registers its RectTransform, and later calls return that same object.
	/// </summary>
	public GameObject ProjectTransform (MapProjectable projectable) {
		if (!mapObjects.ContainsKey (projectable)) {
			GameObject go = Instantiate (objectTemplate, container);
			mapObjects.Add (projectable, go.GetComponent<RectTransform> ());
			return go;
		}
		return mapObjects [projectable].gameObject;
	}

	/// <summary>
	/// Destroys the icon if one is registered; the result tells whether an entry was removed.
	/// </summary>
	public bool StopTransformProjection (MapProjectable projectable) {
		if (mapObjects.ContainsKey (projectable)) {
			Destroy (mapObjects [projectable].gameObject);
		}
		return mapObjects.Remove (projectable);
	}

	void OnDisable () {
		// Stops a running zoom animation, which leaves ZoomFactor at the step it had reached.
		StopAllCoroutines();
	}

	private void Gesture_onZoom(float zoomDelta){
		// Adds to the zoom directly without touching zoomPow or targetZoom, so a later ZoomIn or
		// ZoomOut steps from the last power of two.
		ZoomFactor += zoomDelta * zoomSpeed;
	}


	//Events:
	public void OnDrag (BaseEventData data) {
		PointerEventData pointer = data as PointerEventData;
		Gesture_onMove (pointer.delta);
	}

	private void Gesture_onMove (Vector2 swipeVector) {
		// The drag is divided by the zoom because the map is drawn at offset times zoom: at zoom
		// 4, a 40-pixel drag adds 10 to offset and moves the map 40 pixels. The offset's length is
		// capped at maxOffset.
		offset = Vector2.ClampMagnitude (offset + swipeVector * this.moveSpeed * (1/this.ZoomFactor), maxOffset);
	}
	void FixedUpdate () {
		// Only one of FixedUpdate and Update refreshes the map, chosen by calculateOnFixedUpdate.
		if (calculateOnFixedUpdate) {
			RefreshMap ();
		}
	}
	void Update () {
		if (!calculateOnFixedUpdate) {
			RefreshMap ();
		}
	}
	void RefreshMap () {
		RefreshTarget ();
		// Nothing is drawn until both minimapRect and target are assigned; positionRect and
		// maskRect are used without checks.
		if (minimapRect && target) {
			Vector2 screenPosition = CalculateScreenPosition (target.position);
			if (moveToPlayerPosition) {
				offset = -screenPosition;
				moveToPlayerPosition = false;
			}

			minimapRect.localScale = mapScale;

			switch (type) {
			case MapType.DYNAMIC:
				// DYNAMIC keeps the target centred by moving the map opposite the target's scaled
				// map position, so the marker stays at zero and only rotates.
				minimapRect.localPosition = (-screenPosition * zoomFactor);
				positionRect.localPosition = Vector3.zero;
				// The marker turns by the negated yaw plus rotationOffset's y, because a UI z
				// rotation runs counterclockwise while yaw seen from above runs clockwise.
				positionRect.localEulerAngles = new Vector3 (0, 0, -(target.rotation.eulerAngles + rotationOffset).y);
				break;
			case MapType.STATIC:
				// STATIC places the map by the pan offset and puts the marker at the target's map
				// position shifted by the same offset, both scaled by zoom; since offset starts as
				// minus that position, the marker starts at zero.
				minimapRect.localPosition = (offset * zoomFactor);
				positionRect.localPosition = (offset + screenPosition) * zoomFactor;
				positionRect.localEulerAngles = new Vector3 (0, 0, -(target.rotation.eulerAngles + rotationOffset).y);
				break;
			}
			foreach (RectTransform icon in legendIcons) {
				icon.localScale = legendScale;
			}
			foreach (MapProjectable projectable in mapObjects.Keys) {
				RectTransform rect = mapObjects [projectable];
				Vector3 pos = CalculateScreenPosition (projectable.selfTransform.position);
				if (!projectable.holdInMap) {
					rect.localPosition = pos;
				}else{
					// A held icon is pulled toward -minimapRect.localPosition to at most half the
					// mask width minus half the icon width: with a 200-wide mask and a 20-wide
					// icon it stops 90 units out, which gives a circular limit.
					Vector3 dir = Vector3.ClampMagnitude (pos - (-minimapRect.localPosition), maskRect.sizeDelta.x/2 - rect.sizeDelta.x/2);
					rect.localPosition = (-minimapRect.localPosition) + dir;
				}
				// Icon scale combines the inverse zoom with the projectable's own scale.
				rect.localScale = legendScale * projectable.scale;
			}
		}

	}
	public void ZoomIn () {
		// zoomPow stays between 0 and maxZoomFactor, so with 10 the zoom runs from 1 to 1024; any
		// running animation is stopped so only one drives ZoomFactor.
		zoomPow = Mathf.Clamp (zoomPow+1, 0, maxZoomFactor);
		targetZoom = Mathf.Pow (2, zoomPow);
		StopAllCoroutines();
		StartCoroutine (UpdateZoom ());
	}

	public void ZoomOut () {
		zoomPow = Mathf.Clamp (zoomPow-1, 0, maxZoomFactor);
		targetZoom = Mathf.Pow (2, zoomPow);
		StopAllCoroutines();
		StartCoroutine (UpdateZoom ());
	}

	//Main logic
	public Vector2 CalculateScreenPosition (Vector3 position3d) {
		// Height is ignored: the point is taken at the calibration points' height, so only the
		// ground position is projected.
		position3d.y = bottomRight3d.y;
		//Calculations:
		float distance3d = (bottomRight3d - position3d).magnitude;
		// The angle to Vector3.back is unsigned, so with the heights made equal, the x offset
		// below is the unsigned x distance from the corner and the y offset is the point's z minus
		// the corner's z.
		float angle = Vector3.Angle (Vector3.back, (bottomRight3d - position3d));

		float xOffset3d = distance3d * Mathf.Sin (angle * Mathf.Deg2Rad);
		float yOffset3d = distance3d * Mathf.Sin ((90f - angle) * Mathf.Deg2Rad);
		// With world corners at x,z 0 and 100 and map corners at -50 and 50, a world point at x
		// 25, z 75 gives offsets 75 and 75, ratios 0.75, and map position (50-75, -50+75) = (-25,
		// 25).
		float xRatio = xOffset3d / xDistance3d;
		float yRatio = yOffset3d / yDistance3d;

		//bottomRight as "O" point.
		return new Vector2 (bottomRight2d.x - xDistance2d * xRatio, bottomRight2d.y + yDistance2d * yRatio);
	}

	/// <summary>
	/// Waits a frame, then moves from the current zoom to targetZoom over zoomTime in
	/// fixedDeltaTime steps. t falls from 1 to 0, so Lerp(targetZoom, start, t) begins at the start
	/// value; with 0.2 and 0.02 that is about ten steps, and the final assignment lands exactly on
	/// targetZoom.
	/// </summary>
	IEnumerator UpdateZoom () {
		yield return null;
		float timer = zoomTime;
		float startZoomValue = ZoomFactor;
		while(timer >= 0){
			float normalizedT = Mathf.Clamp01(timer / zoomTime);
			ZoomFactor = Mathf.Lerp (targetZoom, startZoomValue, normalizedT);
			yield return new WaitForSeconds (Time.fixedDeltaTime);
			timer -= Time.fixedDeltaTime;
		}
		ZoomFactor = targetZoom;
	}

	private void RefreshTarget () {
	}

	[Serializable]
	public class GPSPoint{
		public Transform pos3dTransform;
		public RectTransform pos2dTransform;

		public Vector3 pos3d {
			get { return pos3dTransform.position; }
		}

		public Vector3 pos2d {
			get { return pos2dTransform.localPosition; }
		}
	}

	/// <summary>
	/// STATIC follows the drag offset; DYNAMIC keeps the target centred and ignores the offset.
	/// </summary>
	public enum MapType{
		STATIC,DYNAMIC
	}
}
