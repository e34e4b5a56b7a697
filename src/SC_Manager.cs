/*
 * Keeps one persistent manager that decides when to show a rating prompt and handles its two
 * buttons. Each RateUsPanelEvent call re-reads its counters from PlayerPrefs, so the stored values
 * override the fields. RPU_NotNow and RPU_RateUS both close the panel, wait one real-time second
 * in a coroutine and re-enable the buttons; rating also turns the prompt off for good and opens
 * the store page.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using ConsoliDLL;
using Firebase.Analytics;

public class SC_Manager : MonoBehaviour
{
	public static SC_Manager SC_Instance;
	[Header("========== RateUsPanel ==========")]
	public GameObject RPU_Root;
	public GameObject RPU_Panel;
	public GameObject RPU_RateButton;
	public GameObject RPU_NotNowButton;
	public int LevelsUnlocked;
	public int RPU_LevelsPlayed;
	public static bool ShowRateUs;
	void Awake()
	{
		Debug.Log("!$! SC_Manager Awake ==========================");
		// A second copy destroys itself, so the first instance and its scene references stay in
		// use across loads.
		if(SC_Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			SC_Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		ShowRateUs = PlayerPrefsX.GetBool ("isShowRateUs", true);
		LevelsUnlocked = PlayerPrefs.GetInt ("LevelsUnlocked", 1);
		RPU_LevelsPlayed = PlayerPrefs.GetInt("PlayedLevelsCount", 0);
		// Any exception here, such as GameObject.Find returning null for an inactive or absent
		// object, is swallowed and skips the remaining hide steps.
		try{
			RPU_RateButton.gameObject.SetActive(false);
			RPU_Root.gameObject.SetActive(false);
			GameObject.Find("More").SetActive(false);
			GameObject.Find("Rate").SetActive(false);
		}catch(Exception){}
	}

	public void RateUsPanelEvent()
	{
		Debug.Log("!$! SC_Manager RateUsPanelEvent =========================================================");
		ShowRateUs = PlayerPrefsX.GetBool ("isShowRateUs", true);
		LevelsUnlocked = PlayerPrefs.GetInt ("LevelsUnlocked", 1);
		RPU_LevelsPlayed = PlayerPrefs.GetInt("PlayedLevelsCount", 0);

		// While LevelsUnlocked is 2, the panel opens on every call without counting. Otherwise,
		// starting from a count of 0, three calls store 1, 2 and 3 and hide the UI, and the fourth
		// sees 3, resets it to 0 and opens the panel.
		if (ShowRateUs) {
			if (LevelsUnlocked == 2) {
				RPU_Root.SetActive (true);
				RPU_Panel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
				return;
			}else if (RPU_LevelsPlayed >= 3) {
				RPU_LevelsPlayed = 0;
				PlayerPrefs.SetInt ("PlayedLevelsCount", RPU_LevelsPlayed);
				RPU_Root.SetActive (true);
				RPU_Panel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
				return;
			} else {
				RPU_LevelsPlayed += 1;
				PlayerPrefs.SetInt ("PlayedLevelsCount", RPU_LevelsPlayed);
			}
		}
		try{
			RPU_RateButton.gameObject.SetActive(false);
			RPU_Root.gameObject.SetActive(false);
			GameObject.Find("More").SetActive(false);
			GameObject.Find("Rate").SetActive(false);
		}catch(Exception){}
	}

	public void RPU_NotNow()
	{
		// Disabling both buttons stops a second tap from retriggering the toggle animation before
		// the coroutine restores them.
		RPU_NotNowButton.GetComponent<Button> ().interactable = false;
		RPU_RateButton.GetComponent<Button> ().interactable = false;


		RPU_Panel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		// The coroutine is started by name, so renaming RPU_NotNowWait breaks this call.
		StartCoroutine ("RPU_NotNowWait");
	}
	IEnumerator RPU_NotNowWait()
	{
		// A real-time wait lets the close finish even when Time.timeScale is 0.
		yield return new WaitForSecondsRealtime(1f);
		RPU_Root.SetActive (false);
		RPU_NotNowButton.GetComponent<Button> ().interactable = true;
		RPU_RateButton.GetComponent<Button> ().interactable = true;
	}

	public void RPU_RateUS()
	{
		RPU_NotNowButton.GetComponent<Button> ().interactable = false;
		RPU_RateButton.GetComponent<Button> ().interactable = false;
		RPU_Panel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		StartCoroutine ("RPU_RateUsWait");
	}
	IEnumerator RPU_RateUsWait()
	{

		// The flag is stored before the wait, so the prompt stays off even if the coroutine never
		// resumes.
		PlayerPrefsX.SetBool ("isShowRateUs", false);
		yield return new WaitForSecondsRealtime(1f);
		RPU_Root.SetActive (false);
		RPU_NotNowButton.GetComponent<Button> ().interactable = true;
		RPU_RateButton.GetComponent<Button> ().interactable = true;
		Rate ();
	}
	private void Rate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
	}
}
