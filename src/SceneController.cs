/*
 * On enable, hides every child and then shows only the one named "Level N".
 */
using UnityEngine;

public class SceneController : MonoBehaviour {

	void OnEnable () {
	
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			gameObject.transform.GetChild (i).gameObject.SetActive(false);
		}

		// GetInt returns 0 for an unset key, which selects "Level 0".
		int level = PlayerPrefs.GetInt ("Level");
		gameObject.transform.Find ("Level " + level).gameObject.SetActive(true);
	
	}
	
	void Update () {

	}
}
