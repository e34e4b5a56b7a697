/*
 * Turns the object into a zone that fires Point_Invoke half a second after an object with a listed
 * tag activates it, then deactivates itself and its first child. In enter mode, entering activates
 * it: it can toggle a Loading tween and, with DestroyItem set, hides its minimap marker and
 * disables its BoxCollider. In stay mode (UseStayTrigger), a matching object must stay for over
 * two seconds, and Exit_Invoke fires when a matching object leaves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class PointsScript : MonoBehaviour
{
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent Point_Invoke;
    [SerializeField]
    public TriggerEvent Exit_Invoke;
    GameObject CurrentObj;
    public string[] TagsToTrigger;
    public EasyTween Loading;
    public bool AllowLoading = false;
    public bool DestroyItem = true;
    float timer = 0;
    /// <summary>
    /// timer adds up across all matching objects and is only reset in Start; timerStop makes stay
    /// mode start PointWait once.
    /// </summary>
    bool timerStop = false;
    public bool UseStayTrigger = false;
    // Use this for initialization
    void Start()
    {
        timer = 0;
        timerStop = true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider obj)
    {
        if (UseStayTrigger == false)
        {
            foreach (string t in TagsToTrigger)
            {
                if (obj.tag == t)
                {
                    if (AllowLoading && Loading != null)
                    {
                        Loading.OpenCloseObjectAnimation();
                    }

                    CurrentObj = obj.gameObject;
                    if (this.DestroyItem)
                    {
                        if (gameObject.GetComponent<bl_MiniMapItem>() != null)
                        {
                            gameObject.GetComponent<bl_MiniMapItem>().HideItem();
                        }
                        gameObject.GetComponent<BoxCollider>().enabled = false;
                    }
                    StartCoroutine(PointWait());
                }
            }
        }

    }
    void OnTriggerStay(Collider obj)
    {
        foreach (string t in TagsToTrigger)
        {
            if (obj.tag == t)
            {
                if (UseStayTrigger == true)
                {
                    // Inside OnTriggerStay, Time.deltaTime gives the physics step, so with a
                    // 0.02-second step about a hundred calls pass the two-second mark.
                    timer += Time.deltaTime;
                    if (timer > 2 && timerStop)
                    {
                        timerStop = false;
                        StartCoroutine(PointWait());
                    }
                }
            }
        }

    }
    void OnTriggerExit(Collider obj)
    {
        foreach (string t in TagsToTrigger)
        {
            if (obj.tag == t)
            {
                if (UseStayTrigger == true)
                {
                    Exit_Invoke.Invoke();
                }
            }
        }
    }
    IEnumerator PointWait()
    {
        yield return new WaitForSeconds(0.5f);
        Point_Invoke.Invoke();
        if (this.gameObject.transform.childCount > 0)
        {
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        // Deactivating the zone stops any further trigger callbacks.
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Faces CurrentObj, which only enter mode sets, and then fires the named animator trigger.
    /// </summary>
    public void AnimationPlay(string item)
    {
        Vector3 look = new Vector3(CurrentObj.transform.position.x, gameObject.transform.position.y, CurrentObj.transform.position.z);
        gameObject.transform.LookAt(look);
        gameObject.GetComponent<Animator>().SetTrigger(item);
    }
}
