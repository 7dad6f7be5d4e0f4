/*
 * Fills one credits row from a Credits.Credit record. When the record has a link, the row's button
 * opens it and logs an analytics event; otherwise the button is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CreditItemUI : MonoBehaviour {
    [SerializeField] private Text contribution;
    [SerializeField] private Text contributor;
    [SerializeField] private Button linkButton;

    private string hyperlink;

    public void AddData(Credits.Credit credit)
    {
        contribution.text = credit.contribution;
        contributor.text = credit.contributor;

        if (credit.hyperlink != String.Empty)
        {
            // The link is kept in a field because the click listener takes no arguments, so
            // openLink reads it later.
            hyperlink = credit.hyperlink;
            linkButton.onClick.AddListener(openLink);
        }
        else
        {
            linkButton.gameObject.SetActive(false);
        }
    }

    private void openLink()
    {
        Application.OpenURL(hyperlink);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Credits:Click");
    }
}
