/*
 * Toggles the main-menu button tweens on start and on request, and on Play hands over to the
 * loading screen. PlayGame runs the tweens, locks the buttons for four seconds, then unlocks them
 * and enables Loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuAnimate : MonoBehaviour
{
    public GameObject[] MainMenuBtn;
    public GameObject LevelSelection, Loading;
    public bool Starter = true;
    // Start is called before the first frame update
    void Start()
    {
        if (Starter)
        {
            foreach (GameObject button in MainMenuBtn)
            {
                button.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }
            Starter = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MainMenuAnimation()
    {
        foreach (GameObject button in MainMenuBtn)
        {
            button.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
    }

    public void PlayGame()
    {
        foreach (GameObject button in MainMenuBtn)
        {
            button.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            // Only entries that have a Button are locked; other entries in MainMenuBtn are just
            // animated.
            if (button.gameObject.GetComponent<Button>() != null)
            {
                button.gameObject.GetComponent<Button>().interactable = false;
            }
        }
        StartCoroutine(PlayGameWait());
    }

    IEnumerator PlayGameWait()
    {
        yield return new WaitForSeconds(4f);
        foreach (GameObject button in MainMenuBtn)
        {
            if (button.gameObject.GetComponent<Button>() != null)
            {
                button.gameObject.GetComponent<Button>().interactable = true;
            }
        }
        // Must be set before SetActive(true), because Load.OnEnable reads PlayPress at that moment
        // to choose level selection instead of loading a scene.
        Loading.GetComponent<Load>().PlayPress = true;
        Loading.SetActive(true);
    }
}
