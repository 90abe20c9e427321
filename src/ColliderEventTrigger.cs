/*
 * Forwards this object's trigger enter, stay and exit callbacks to inspector-assignable events
 * that carry the other collider; subclasses can override each callback.
 */
using UnityEngine;
using UnityEngine.Events;

public class ColliderEventTrigger : MonoBehaviour
{
	[System.Serializable]
	public class ColliderEvent : UnityEvent<Collider>
	{
	}

	public ColliderEvent onEnter;
	public ColliderEvent onStay;
	public ColliderEvent onExit;

	protected virtual void OnTriggerEnter(Collider c)
	{
		onEnter.Invoke(c);
	}

	protected virtual void OnTriggerExit(Collider c)
	{
		onExit.Invoke(c);
	}

	protected virtual void OnTriggerStay(Collider c)
	{
		onStay.Invoke(c);
	}
}
