/*
 * Pairs an assignable Image with the Button on the same object, fetching the Button on each
 * access.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class InteractiveThumbButton : MonoBehaviour
{
	public Image image;

    public Button button
    {
        get
        {
            return GetComponent<Button>();
        }
    }
}
