using UnityEngine;

public class ConsentScript : MonoBehaviour// consent scene
{
    public string PrivacyLink;
	public GameObject dialog;

	void Start()
	{
        if (showConsent())
        { 
            // Pauses gameplay while the dialog is open; Yes, No and Decline set timeScale back to
            // 1.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
        Debug.Log(PlayerPrefs.GetInt("Coming_From_OtherScene"));
        if (PlayerPrefs.GetInt("Coming_From_OtherScene", 0) == 0) //from Main Menu Scnene to request consent
        {
            Debug.Log(PlayerPrefs.GetInt("Coming_From_OtherScene", 0));
            dialog.SetActive(showConsent());
            if (!showConsent())
            {
                if (PlayerPrefs.GetInt("setConsent", 0) == 1)
                {
                    Debug.Log("Consent Given as True");
                }
                else
                {
                    Debug.Log("Consent Given as False");
                }
            }
            Debug.Log("Initailizing start called...");
        }

         
          // One-shot flag: cleared after this read so the next load counts as a fresh start.
          if(PlayerPrefs.GetInt("Coming_From_OtherScene", 0) == 1) //Reseting to false
        {
            PlayerPrefs.SetInt("Coming_From_OtherScene", 0); 
        }

        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        if (PlayerPrefs.GetInt("setConsent", 1) == 1) // a refusal stored by No or Decline stands
        {
            Yes(); //For analytics
        }
    }

    public void openPrivacyPolicy()
    {
        PlayerPrefs.SetInt("showConsent", 1); // this bool controls whether the scene after start scene, in our case 'mainmenu scene', will bring this consent scene again or not.
        Application.OpenURL(PrivacyLink);
    }


    public void ShowConsentDialog()
	{
		dialog.SetActive(true);
	}

	public void Yes()
	{
		dialog.SetActive(false);
		
		PlayerPrefs.SetInt("showConsent", 1); // Do not ask about the alert again at start screen
        
        //Give user consent
        PlayerPrefs.SetInt("setConsent", 1);
        Time.timeScale = 1;
        // Reads the stored value back to confirm the write.
        Debug.Log("Consent: Yes pressed Consent Given " + PlayerPrefs.GetInt("setConsent", 0));
        Firebase.Analytics.FirebaseAnalytics.LogEvent("UserConsent", "YesClicked", "ConsentScript");
    }

    public void No()
	{
		dialog.SetActive(false);
		PlayerPrefs.SetInt("showConsent", 1);
        PlayerPrefs.SetInt("setConsent", 0);
        Debug.Log("Consent: No pressed Consent Given " + PlayerPrefs.GetInt("setConsent", 0));
        Time.timeScale = 1;
        ConsoliAds.Instance.initialize(false); //it will start non personalized ads
        Debug.Log("Enabling data collection.");

        Firebase.Analytics.FirebaseAnalytics.LogEvent("UserConsent", "NoClicked", "ConsentScript");
      
	}

    /// <summary>
    /// Unlike No, leaves showConsent untouched and logs no analytics event.
    /// </summary>
    public void Decline()
    {
        dialog.SetActive(false);
       
        PlayerPrefs.SetInt("setConsent", 0);
        Debug.Log("Consent: Decline pressed Consent Given " + PlayerPrefs.GetInt("setConsent", 0));
        Time.timeScale = 1;
        ConsoliAds.Instance.initialize(false); //it will start non personalized ads

    }

    /// <summary>
    /// Always returns false, so Start hides the dialog and sets timeScale to 1.
    /// </summary>
    public static bool showConsent()//set at false means never ask again
    {
        return false;
    }

    public static bool getuserconsent() //get and pass value of pplayer consent globally
    {
        // Any nonzero stored value counts as consent; a missing key defaults to 0, meaning no
        // consent.
        return PlayerPrefs.GetInt("setConsent", 0) != 0;
    }

    private void OnApplicationQuit()
    {
        // Also cleared on quit so the next launch does not begin with it set.
        if (PlayerPrefs.GetInt("Coming_From_OtherScene", 0) == 1) //Reseting false
        {
            PlayerPrefs.SetInt("Coming_From_OtherScene", 0);
        }

    }
}
