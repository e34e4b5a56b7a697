using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Restores normal time and resumes play through UIController after a six-second loading pause.
/// </summary>
public class LoadingAdsScript : MonoBehaviour
{
    public UIController UC;
    public GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        UC = GameObject.Find("UIController").GetComponent<UIController>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        Time.timeScale = 1;
        // The character controller keeps its own timeScale, which has to be reset separately from
        // Time.timeScale.
        gm.Character.GetComponent<Invector.CharacterController.vThirdPersonController>().timeScale = 1;
        StartCoroutine(CameraWait());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator CameraWait()
    {
        // Realtime wait, so it still finishes if timeScale is later set to 0.
        yield return new WaitForSecondsRealtime(6f);
        UC.Continue();
    }
}
