/*
 * Shows the strings in Conversation one at a time by starting the WriteMyText typewriter coroutine
 * on Convo. Each call to next shows the following string. After the last string, the next call
 * hides NextBtn and toggles the Loading tween. Two seconds later it fires Finish_Convo and toggles
 * Loading again. The index i is static, so all instances share it, and Start resets it to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AllConversations : MonoBehaviour {
    [SerializeField]
    public TriggerEvent Finish_Convo = null;
    public string[] Conversation;
    public Text Convo;
    public EasyTween Loading;
    public Button NextBtn;


    static int i = 0;
    void Start () {
		Debug.Log("!$! AllConversations Start ================================================");
        foreach (var item in Conversation)
        {
            Debug.Log("!$! ============" + item);
        }

        i=0;
        // If Conversation is empty, reading index 0 here throws, so at least one string is needed.
        StartCoroutine(Convo.GetComponent<WriteMyText>().writetheText(Convo.GetComponent<Text>(), Conversation[i], 0.05f));
        i++;

	}

    // Update is called once per frame
    void Update () {
		
	}

    public void next()
    {
		Debug.Log("!$! AllConversations next ====================");
        // With three strings, Start shows index 0 and leaves i at 1. The next two calls show 1 and
        // 2, and the third call finds i == 3 and ends the conversation.
        if (i != Conversation.Length)
        {
            StartCoroutine(Convo.GetComponent<WriteMyText>().writetheText(Convo.GetComponent<Text>() , Conversation[i] , 0.05f));
            i++;
        }
		else{
			i = 0;
			NextBtn.gameObject.SetActive(false);

        	if (Loading != null)
            {

		        Loading.OpenCloseObjectAnimation();
            }

			StartCoroutine(ConvoWait());
		}
	}

    IEnumerator ConvoWait()
    {
        yield return new WaitForSeconds(2);
        Finish_Convo.Invoke();

		Debug.Log("sasa--ALLConversation--Finish_Convo");
        if (Loading != null)
        {
            Loading.OpenCloseObjectAnimation();
        }
    }


        [System.Serializable]
    public class TriggerEvent : UnityEvent
    {

    }


}
