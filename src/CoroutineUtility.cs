/*
 * Runs a callback after a delay in seconds through a coroutine started on the given behaviour; a
 * null callback is skipped.
 */
using System.Collections;
using UnityEngine;

public class CoroutineUtility
{
	public delegate void VoidDelegate();

	public static void Do(MonoBehaviour root, VoidDelegate action, float delay = 0f)
	{
		root.StartCoroutine(DelayedAction(delay, action));
	}

	static IEnumerator DelayedAction(float delay, VoidDelegate action)
	{
		yield return new WaitForSeconds(delay);

		if (action != null)
			action();
	}
}
