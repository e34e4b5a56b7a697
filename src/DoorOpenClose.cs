/*
 * Swings the parent door: when a collider with a listed tag enters, the parent's TweenRotation
 * turns its Y angle from ValueA to ValueB, and five seconds later a coroutine turns it back and
 * rearms the trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpenClose : MonoBehaviour {
    public int ValueA;
    public int ValueB;
    public string[] TagsToTrigger;
    /// <summary>
    /// Cleared by the first matching entry and set again only at the end of TriggerWait, so further
    /// entries cannot restart the tween mid-cycle.
    /// </summary>
    bool checkTrigger = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

     void OnTriggerEnter(Collider obj)
     {
     foreach(string tag in TagsToTrigger){
     if(obj.tag == tag && checkTrigger){
     checkTrigger = false;

     gameObject.GetComponentInParent<TweenRotation>().ResetToBeginning();
     // X and Z come from the parent's current rotation, so only the Y angle is tweened.
     gameObject.GetComponentInParent<TweenRotation>().from = new Vector3(gameObject.transform.parent.eulerAngles.x, ValueA, gameObject.transform.parent.eulerAngles.z);
     gameObject.GetComponentInParent<TweenRotation>().to = new Vector3(gameObject.transform.parent.eulerAngles.x, ValueB, gameObject.transform.parent.eulerAngles.z);
     gameObject.GetComponentInParent<TweenRotation>().enabled = true;
     StartCoroutine(TriggerWait());
     }
     }
     }

	IEnumerator TriggerWait(){
		yield return new WaitForSeconds(5);
            gameObject.GetComponentInParent<TweenRotation>().ResetToBeginning();
            gameObject.GetComponentInParent<TweenRotation>().from = new Vector3(gameObject.transform.parent.eulerAngles.x, ValueB, gameObject.transform.parent.eulerAngles.z);
            gameObject.GetComponentInParent<TweenRotation>().to = new Vector3(gameObject.transform.parent.eulerAngles.x, ValueA, gameObject.transform.parent.eulerAngles.z);
            gameObject.GetComponentInParent<TweenRotation>().enabled = true;
            checkTrigger = true;
            // Flips the open angle for the next cycle: 180 becomes 0 and any other value becomes
            // 180.
            if(ValueB == 180){
                ValueB = 0;
            }else{ValueB = 180;}
	}
}
