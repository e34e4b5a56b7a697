/*
 * Runs the in-game menus (pause, resume, game over, objective, retry) and the scene changes back
 * to the menu or on to the next mission, and shows a rate prompt. Pausing sets both Time.timeScale
 * and the character controller's timeScale to 0, and resume, retry and continue set them back to
 * 1. Each TriggerEvents field lets inspector-wired handlers show or hide panels. The static
 * BackFromGame flag is set by Continue and survives the scene load, so the next scene's
 * FixedUpdate can decide whether to show the rate popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//-- UI
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Invector.CharacterController;
		
public class UIController : MonoBehaviour {
/*~~~~~~~~~~~~~~~~~ UI Controller Script  ~~~~~~~~~~~~~~~~~*/
[Header("UI Components")]
	public GameObject Winner;
	public GameObject Objective;
	public GameObject GameOver;
	public GameObject LevelSelectionAnimate ;

[Space(10)]
	public static bool BackFromGame;
	public GameManager Gm;		
		
[Header("Trigger Events")]
	public TriggerEvents ObjectiveComplete_Trigger;
	public TriggerEvents NotNow_Trigger;
	public TriggerEvents GameOverMenu;
	public TriggerEvents PausePlayer_Events;
	public TriggerEvents ResumePlayer_Events;
	public TriggerEvents Level_Success;
[Space(10)]
	public GameObject SummaryPointsBar;
	static int count;
	public GameObject MiniMap;
	bool RateOption;
	public GameObject RateUsPopUp ;
	public GameObject LoadingNextMissionImage ;
	/// <summary>
	/// Unity skips FixedUpdate while Time.timeScale is 0, so the popup check waits until the game
	/// is unpaused; Start resets the scale to 1.
	/// </summary>
	private void FixedUpdate () {
		if (BackFromGame) {
			BackFromGame = false;
			// Only odd saved levels offer the prompt: Level 3 gives 3 % 2 == 1, so it is offered,
			// while Level 4 is not.
			if ( PlayerPrefs.GetInt ( "Level" ) % 2 == 1 ) {
				RateOption = true;
			}
		}
		// RateUs() stores 1 under "RateUs", so once the player has rated, the popup is never shown
		// again.
		if ( RateOption && PlayerPrefs.GetInt ( "RateUs" ) == 0 ) {
			RateOption = false;
			RateUsPopUp.SetActive (  true );
		}
	}
	/// <summary>
	/// Marked Serializable so these parameterless events appear in the inspector for wiring.
	/// </summary>
	[System.Serializable]
	public class TriggerEvents : UnityEngine.Events.UnityEvent { }

	public void GameOverScreen () {
		Debug.Log ( "sasa--UIController--GameOverScreen" );
		// Only the character controller is frozen here, not Time.timeScale.
		Gm.Character.GetComponent<vThirdPersonController> ().timeScale = 0f;
		GameOverMenu.Invoke();
		MiniMap.GetComponent<Canvas> ().enabled = false;
	}

	public void NotNow () {
		Debug.Log ( "sasa--UIController--NotNow" );
		NotNow_Trigger.Invoke();		
	}

	public void PlayGame(){
		Debug.Log ( "sasa--UIController--PlayGame" );
		StartCoroutine ( PlayGameWaiting () );
	}

	IEnumerator PlayGameWaiting () {
		yield return new WaitForSeconds ( 1f );
	}

	public void NextLoading(){
		Debug.Log ( "sasa--UIController--NextLoading" );
		// Build index 10 is treated as the last mission and sends the player to the menu without
		// setting the direct level-select flag.
		if (Application.loadedLevel == 10 ) {
			StartCoroutine ( "GameFinishLoading" );
		} else {
			StartCoroutine ( "Co_Loading" );
		}
	}
	/// <summary>
	/// Realtime waits still advance when Time.timeScale is 0. The overlay is shown, after 2 s the
	/// interstitial is requested, and after 2 more seconds scene 0 loads with DirectLS set.
	/// </summary>
	public IEnumerator Co_Loading () {
		LoadingNextMissionImage.SetActive ( true );
		yield return new WaitForSecondsRealtime (2f);
		StartCoroutine ( Consoli_Loading1 () );
		yield return new WaitForSecondsRealtime (2f);
		MainMenuController.DirectLS = true;
		SceneManager.LoadScene ( 0 );
	}
	IEnumerator Consoli_Loading1 () {		
		yield return new WaitForSeconds (0);
		ConsoliAds.Instance.ShowInterstitial (1);
		Debug.Log ( "Loading 1" );
	}

	/// <summary>
	/// The wait is 1 s before the overlay appears and 3 s more before scene 0 loads, with
	/// isSecondLoad cleared first.
	/// </summary>
	public IEnumerator GameFinishLoading () {
		yield return new WaitForSecondsRealtime (1f);
		LoadingNextMissionImage.SetActive ( true );
		MainMenuController.isSecondLoad = false;
		yield return new WaitForSecondsRealtime (3f);
		SceneManager.LoadScene ( 0 );
	}

	public void Continue(){
		Debug.Log ( "sasa--UIController--Continue" );
		Gm.Character.GetComponent<vThirdPersonController> ().timeScale = 1f;
		Time.timeScale = 1f;
		SceneManager.LoadScene("MainMenu");

		// LoadScene completes only after the current frame, so this flag is still set before the
		// next scene's objects run.
		BackFromGame = true;
	}

	public void RateUs () {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
		PlayerPrefs.SetInt ( "RateUs" , 1 );
		RateUsPopUp.SetActive ( false );

	}

	public void MoreBtn () {
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
		
	}

	public void MainMenuScene () {
		Debug.Log ( "sasa--UIController--MainMenuScene" );
		MyAdvertisementManager.OnShowNativeAds (3);
		Gm.Character.GetComponent<vThirdPersonController> ().timeScale = 1f;
		StartCoroutine ( MainMenuWait () );
		
	}
	IEnumerator MainMenuWait () {
		yield return new WaitForSeconds ( 0f );
		SceneManager.LoadScene ( (0) );
	}

	public void Back () {
		Debug.Log ( "sasa--UIController--Back" );
		StartCoroutine ( BackWait () );
	}

	IEnumerator BackWait () {
		yield return new WaitForSeconds ( 2f );
	}

	/// <summary>
	/// Zeroing the global time scale also stops FixedUpdate; the minimap canvas stays hidden until
	/// ResumingPlayer or ObjectiveOkay enables it.
	/// </summary>
	public void PausePlayer () {
		Debug.Log ( "sasa--点击暂停按钮" );
		MyAdvertisementManager.OnShowNativeAds (5);
		Gm.Character.GetComponent<vThirdPersonController> ().timeScale = 0f;
		Time.timeScale = 0f;
		PausePlayer_Events.Invoke();
		MiniMap.GetComponent<Canvas> ().enabled = false;
	}

	public void ResumingPlayer () {	
		Debug.Log ( "sasa--UIController--ResumingPlayer" );
		Gm.Character.GetComponent<vThirdPersonController> ().timeScale = 1f;
		Time.timeScale = 1f;
		ResumePlayer_Events.Invoke();
		MiniMap.GetComponent<Canvas> ().enabled = true;
	}

	/// <summary>
	/// Time is restored first so the reloaded scene does not start frozen.
	/// </summary>
	public void Retry () {
		Debug.Log ( "sasa--UIController--Retry" );
		Gm.Character.GetComponent<vThirdPersonController> ().timeScale = 1f;
		Time.timeScale = 1f;
		StartCoroutine ( RetryWait () );
		
	}
	
	IEnumerator RetryWait () {
		yield return new WaitForSeconds ( 0f );		
		Application.LoadLevel ( Application.loadedLevel );
	}

	/// <summary>
	/// The saved level is what FixedUpdate later tests for odd parity.
	/// </summary>
	public void LevelSelected ( int itemVal ) {
		Debug.Log ( "sasa--UIController--LevelSelected：" + itemVal );
		PlayerPrefs.SetInt ( "Level" , itemVal );
		PlayerPrefs.GetInt ( "Level" );

		LevelSelectionAnimate.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		StartCoroutine ( Loader () );
	}

	public void RewardedVideoWatch () {
		StartCoroutine ( UnlockE () );
	}

	IEnumerator UnlockE () {
		yield return new WaitForSeconds ( 1 );
	}

	public void Reset () {
	}

	IEnumerator Loader () {
		yield return new WaitForSeconds (1f);              
	}
	// Use this for initialization
	void Start () {
		// Scene 0 is entered without a GameManager lookup, so Gm keeps its inspector value there;
		// the methods that use Gm.Character depend on a GameManager being found here.
		if ( Application.loadedLevel != 0 ) {
			Gm = GameObject.Find ( "GameManager" ).GetComponent<GameManager> ();
		}
		Time.timeScale = 1;
		if ( LoadingNextMissionImage != null ) {
			LoadingNextMissionImage.SetActive ( false );
		}
		// Overwritten on every scene start.
		PlayerPrefs.SetInt ( "VideosWatched" , 2 );
		PlayerPrefs.GetInt ( "RateUs" , 0 );
		if ( Application.loadedLevel != 0 ) {
			Gm.Character.GetComponent<vThirdPersonController> ().timeScale = 1f;
		}
		// The objective panel opens with a tween each time the scene starts; ObjectiveOkay
		// dismisses it and brings back the minimap.
		if (Objective != null) {
			Objective.SetActive ( true );
			Objective.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		}
	}

	public void ObjectiveOkay () {
		Debug.Log ( "sasa--UIController--ObjectiveOkay" );
		MyAdvertisementManager.OnShowNativeAds (3);
		ObjectiveComplete_Trigger.Invoke();
		MiniMap.GetComponent<Canvas> ().enabled = true;
	}
	
	void Update () {
		
	}
	
}
