/*
 * On start, hides the minimap canvas and runs a timed intro. After three seconds the Loading tween
 * is toggled, and one second later it is toggled back. The walking patient is then replaced by the
 * sitting one, or told to play InfTalk if none is assigned, and the player UI is hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuestionAnswer : MonoBehaviour
{
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent NextAction;
    public int CorrectMedicineNumber;
    public GameObject WalkingPatient, SittingPatient, Clinic, UIPlayer;
    public Text QuestionText;
    public string PatientQuestion;
    public EasyTween Loading;
    public Text[] ButtonText;
    public GameManager gm;
    public GameObject MiniMap;
    // Use this for initialization
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        MiniMap.GetComponent<Canvas>().enabled = false;
        StartCoroutine(LoadingWait());
    }
    IEnumerator LoadingWait()
    {
        yield return new WaitForSeconds(3f);
        if (Loading != null)
        {
            Loading.OpenCloseObjectAnimation();
        }

        // Chained so the second toggle comes one second after the first, four seconds after Start.
        StartCoroutine(LoadingBackWait());
    }
    IEnumerator LoadingBackWait()
    {
        yield return new WaitForSeconds(1f);
        if (Loading != null)
        {
            Loading.OpenCloseObjectAnimation();
        }
        // With no sitting patient assigned, the walking patient stays visible and talks instead.
        if (SittingPatient != null)
        {
            WalkingPatient.SetActive(false);
            SittingPatient.SetActive(true);
        }
        else
        {
            WalkingPatient.GetComponent<Animator>().SetTrigger("InfTalk");
        }
        UIPlayer.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
