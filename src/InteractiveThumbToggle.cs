/*
 * Pairs an assignable Image with the Toggle on the same object, fetched per access.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class InteractiveThumbToggle : MonoBehaviour
{
    public Image image;

	public Toggle toggle
	{
		get 
		{
			return GetComponent<Toggle>();
		}
	}
}
