/*
 * Runs the personalised-ads consent menu. The menu is shown on Awake, the toggle flips consent and
 * swaps the matching labels, and Continue stores the choice in PlayerPrefs and Config before
 * hiding the menu.
 */
using UnityEngine;

public class PersonalisationManager : MonoBehaviour {

    public static PersonalisationManager instance;
    public GameObject menuObjects;
    public GameObject toggleObj;
    public GameObject toggleEnabledLabel;
    public GameObject toggleDisabledLabel;
    public GameObject toggleTickSprite;
    public GameObject continueAgreeLabel;
    public GameObject continueDeclineLabel;
    private bool isToggleActive = false;
    /// <summary>
    /// Consent counts as agreed until the toggle is first clicked.
    /// </summary>
    private bool isAgreeActive = true;

	void Awake () 
	{
        menuObjects.SetActive(true);
    }

    public void OnContinueClicked()
    {
        // The stored value is inverted relative to the flag: 0 means agreed and 1 means declined.
        PlayerPrefs.SetInt("person", isAgreeActive ? 0 : 1);
        Config.hasOptedIntoPersonalisedAds = isAgreeActive;

        int declineCount = PlayerPrefs.GetInt("person_decline_count", 0);
                this.menuObjects.SetActive(false);
    }

    public void OnToggleClicked()
    {
        isAgreeActive = !isAgreeActive;

        toggleEnabledLabel.SetActive(isAgreeActive);
        toggleDisabledLabel.SetActive(!isAgreeActive);
        toggleTickSprite.SetActive(isAgreeActive);
        continueAgreeLabel.SetActive(isAgreeActive);
        continueDeclineLabel.SetActive(!isAgreeActive);
    }

    /// <summary>
    /// Shows or hides the consent toggle section on alternate clicks.
    /// </summary>
    public void OnManageClicked()
    {
        isToggleActive = !isToggleActive;
        toggleObj.SetActive(isToggleActive);
    }
}
