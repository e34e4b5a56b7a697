/*
 * Runs when the loading screen is enabled and waits six seconds before moving on. If
 * MainMenuAnimate set PlayPress before enabling it, level selection opens; otherwise a scene loads
 * based on the saved level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Load : MonoBehaviour
{
    public GameObject LevelSelection,Loading,mainmenu;
    public bool loading,PlayPress;

    private void OnEnable()
    {
        if (PlayPress)
        {
            StartCoroutine(PlayWait());
            // Reset so the next enable takes the scene-loading path.
            PlayPress = false;
        }
        else
        {
            StartCoroutine(LevelSelectionWait());
        }
    }
    void Update()
    {

    }

    IEnumerator PlayWait()
    {
        yield return new WaitForSeconds(6f);
        LevelSelection.SetActive(true);
        mainmenu.SetActive(false);
        LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine(LoadingDestroyWait());

    }
    IEnumerator LoadingDestroyWait()
    {
        yield return new WaitForSeconds(1f);
        Loading.SetActive(false);
    }

    IEnumerator LevelSelectionWait()
    {
        yield return new WaitForSeconds(6f);
        // A missing key reads as 0, which loads scene 2. Levels 1, 2, 3 and 5 load scene 1, and
        // level 4 loads scene 2.
        int Level = PlayerPrefs.GetInt("Level");

        if (Level == 1 || Level == 2 || Level == 3 || Level == 5)
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            SceneManager.LoadScene(2);
        }
        StartCoroutine(LoadingEndWait());
    }

    IEnumerator LoadingEndWait()
    {
        yield return new WaitForSeconds(3f);
        Loading.SetActive(false);
    }
}
