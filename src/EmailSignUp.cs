/*
 * Signup panel that posts an email address to the mail API path. The address comes from a text
 * field or from a Facebook login with the email permission, and success grants a currency reward.
 * Both buttons are disabled while a request runs and re-enabled on each failure path. Success sets
 * and saves the EmailSignedUp flag, so later enables show the success view instead of the form.
 * The form post and its success and errorMessage results come from the WebForm base.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook.Unity;
using Soomla.Store;

public class EmailSignUp : WebForm {
    [SerializeField] private Button signUpButton;
    [SerializeField] private InputField emailInput;
    [SerializeField] private Button facebookButton;
    [SerializeField] private Text rewardDisplay;
    [SerializeField] private GameObject successDisplay;
    [SerializeField] private GameObject signupDisplay;

    private int emailSignupReward;

    protected override void Awake()
    {
        // The override replaces WebForm's Awake, so it is called explicitly before the listeners
        // are added.
        base.Awake();
        signUpButton.onClick.AddListener(emailSignUp);
        facebookButton.onClick.AddListener(facebookSignUp);
    }
    
    private void OnEnable()
    {
        if (StatsManager.instance)
        {
            // The amount comes from the reward_email_signup setting, with 100 passed as the
            // default. It is cached because signupSuccess grants this same value.
            emailSignupReward = StatsManager.GetSetting("reward_email_signup", 100);
            rewardDisplay.text = emailSignupReward.ToString();

            if (StatsManager.instance.SaveData.EmailSignedUp)
            {
                successDisplay.SetActive(true);
                signupDisplay.SetActive(false);
            }
            else
            {
                successDisplay.SetActive(false);
                signupDisplay.SetActive(true);
            }
        }
        // Facebook signup is offered only once the SDK reports it is initialised; this check runs
        // even without StatsManager.
        facebookButton.interactable = FB.IsInitialized;
    }

    private void emailSignUp()
    {
        // Disabling both buttons blocks a second submission while the coroutine runs.
        signUpButton.interactable = false;
        facebookButton.interactable = false;
        StartCoroutine(SubmitEmail(emailInput.text));
    }

    private void facebookSignUp()
    {
        signUpButton.interactable = false;
        facebookButton.interactable = false;
        // Asks only for the email read permission; facebookResponse runs when the login flow
        // returns.
        FB.LogInWithReadPermissions(new List<string>() { "email" }, facebookResponse);
    }

    private void facebookResponse(ILoginResult result)
    {
        // Goes on only for a login that was not cancelled and has no error; the address is read
        // from the result dictionary.
        if (!result.Cancelled && String.IsNullOrEmpty(result.Error))
        {
            string email = result.ResultDictionary["email"].ToString();

            if (!String.IsNullOrEmpty(email))
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:EmailSignUp:Facebook");
                StartCoroutine(SubmitEmail(email));
            }
            else
            {
                signUpButton.interactable = true;
                facebookButton.interactable = true;
                GameEvents.ShowError("There was a problem getting your email from Facebook.");
                Debug.LogWarning("CUBICLE RUN: Facebook email error: email not found in dictionary");
            }
        }
        else
        {
            // On cancel or error the buttons come back.
            signUpButton.interactable = true;
            facebookButton.interactable = true;
            GameEvents.ShowError("There was a problem getting your email from Facebook.");
            Debug.LogWarning("CUBICLE RUN: Facebook email error: " + result.Error);
        }
    }

    private IEnumerator SubmitEmail(string email)
    {
        // Adds the address under the field name the endpoint expects. It then waits for
        // FormPostRequest to end before reading success and errorMessage.
        formData.AddField("mail_submission[email]", email);
        yield return StartCoroutine(FormPostRequest("/api/mail"));
        if (success)
        {
            signupSuccess();
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:EmailSignUp:Success");
        }
        else
        {
            // Failure restores both buttons so the player can try again.
            signUpButton.interactable = true;
            facebookButton.interactable = true;
            GameEvents.ShowError("There was a problem submitting your email: " + errorMessage);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:EmailSignUp:Failed");
        }
    }

    private void signupSuccess()
    {
        successDisplay.SetActive(true);
        signupDisplay.SetActive(false);
        // The flag is saved before the grant, so a reopened panel shows the success view and
        // offers no second signup.
        StatsManager.instance.SaveData.EmailSignedUp = true;
        StatsManager.instance.Save();
        StoreInventory.GiveItem("currency_greenbacks", emailSignupReward);
        // Logs the granted amount as a greenbacks source for the economy analytics.
        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "greenbacks", emailSignupReward, "Social", "EmailSignup");
    }
}
