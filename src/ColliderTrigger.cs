/*
 * Raises C# events for trigger enter, exit and stay on this object's collider, optionally logging
 * each contact with both object names.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ColliderTrigger : MonoBehaviour
{
	public delegate void TriggerDelegate(Collider c);

	public event TriggerDelegate onTriggerEnter;
	public event TriggerDelegate onTriggerExit;
	public event TriggerDelegate onTriggerStay;

	public bool logCollisions;

	protected virtual void Awake()
	{
		// Forcing isTrigger in Awake makes the collider report overlaps through the OnTrigger
		// callbacks instead of physical collisions.
		GetComponent<Collider>().isTrigger = true;
	}

	protected virtual void OnTriggerEnter(Collider c)
	{
		if (logCollisions)
			Debug.LogFormat("[{0}] OnTriggerEnter( {1} )", name, c.gameObject.name);

		// Events with no subscribers are null, hence the check.
		if (onTriggerEnter != null)
			onTriggerEnter (c);
	}
	
	protected virtual void OnTriggerExit(Collider c)
	{
		if (logCollisions)
			Debug.LogFormat("[{0}] OnTriggerExit( {1} )", name, c.gameObject.name);

		if (onTriggerExit != null)
			onTriggerExit (c);
	}

	protected virtual void OnTriggerStay(Collider c)
	{
		if (logCollisions)
			Debug.LogFormat("[{0}] OnTriggerStay( {1} )", name, c.gameObject.name);

		if (onTriggerStay != null)
			onTriggerStay (c);
	}
}
