using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks the player to rate the app.
/// </summary>
public class AppRater : MonoBehaviour
{
    /// <summary>
    /// The main user interface.
    /// </summary>
    public GUIGroup mainUI;
    /// <summary>
    /// The email button.
    /// </summary>
    [Space]
    public Button emailButton;
    /// <summary>
    /// The rate button.
    /// </summary>
    public Button rateButton;
    /// <summary>
    /// The rate treshold.
    /// </summary>
    [Space]
    [Range(0, 5)]
    public int rateTreshold = 2;
    /// <summary>
    /// The development email.
    /// </summary>
    [Space]
    public string email = "email@game.support.test";

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static AppRater Instance
    {
        // Non-null only while an AppRater is enabled. If several are enabled, the last one enabled
        // wins.
        get;
        internal set;
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    private void OnEnable()
    {
        Instance = this;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    private void OnDisable()
    {
        Instance = null;
    }

    /// <summary>
    /// Raises the rating changed event.
    /// </summary>
    /// <param name="rating">Rating.</param>
    public void OnRatingChanged(int rating)
    {
        // A rating of 0 hides both buttons. With the default threshold of 2, ratings 1–2 show the
        // e-mail button and 3–5 show the rate button. A threshold of 0 never shows e-mail, and 5
        // never shows rate.
        emailButton.gameObject.SetActive(rating > 0 && rateTreshold >= rating);
        rateButton.gameObject.SetActive(rating > 0 && rateTreshold < rating);
    }

    /// <summary>
    /// Opens the market page.
    /// </summary>
    public void OpenMarketPage()
    {
        Application.OpenURL(RALNEDEX.AdsSettingsV2.Instance.AppMarketURL);
    }

    /// <summary>
    /// Sends the email.
    /// </summary>
    public void SendEmail()
    {
        // Opens the mail client with a subject holding the product name and version, so the
        // message identifies the build.
        Application.OpenURL("mailto:" + email + "?subject=" + Application.productName + " v" + Application.version);
    }

    /// <summary>
    /// Show this UI.
    /// </summary>
    public void Show()
    {
        mainUI.Show();
    }

    /// <summary>
    /// Hide this UI.
    /// </summary>
    public void Hide()
    {
        mainUI.Hide();
    }
}
