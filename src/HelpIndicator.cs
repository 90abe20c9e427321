/*
 * Shows a help hint until it is marked viewed, storing the viewed flag per id in PlayerPrefs so
 * the hint stays hidden on later enables.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GUIGroup))]
public class HelpIndicator : MonoBehaviour 
{
    public bool IsViewed
    {
        get
        {
            // For example, id "tip" reads key "tip_viewed". A missing key gives 0, which means not
            // viewed.
            return PlayerPrefs.GetInt(string.Format("{0}_viewed", id), 0) == 1;
        }

        set
        {
            PlayerPrefs.SetInt(string.Format("{0}_viewed", id), value ? 1 : 0);
        }
    }

    public string id;

    private GUIGroup group;

    private void Awake()
    {
        group = GetComponent<GUIGroup>();
    }

    private void OnEnable()
    {
        // A hint that was already viewed is switched off directly instead of through Hide.
        if (IsViewed)
            group.gameObject.SetActive(false);
        else
            group.Show();
    }

    public void MarkViewed()
    {
        // The guard stops repeated calls from writing the flag or hiding the hint again.
        if (!IsViewed)
        {
            IsViewed = true;
            group.Hide();
        }
    }
}
