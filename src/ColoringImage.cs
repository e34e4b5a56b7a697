/*
 * Colors a UI image in steps while a 2D collider stays on this object, provided both names contain
 * ColorName. The other object's Image alpha rises by 0.1 at most once per second. Once the alpha
 * reaches 1, GameManager.BoxesIncrement is called once, and CurrentColoringObject and this object
 * are deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColoringImage : MonoBehaviour {
	public string ColorName;
	public GameManager gm;
	public GameObject CurrentColoringObject;
	public bool ApplyColor = true;
	public bool IncrementBox = true;
	// Use this for initialization
	void Start () {
		ApplyColor = true;

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerStay2D (Collider2D obj)
	{

		bool CompareName = obj.name.Contains (ColorName);
		bool ThisName = gameObject.name.Contains (ColorName);
		if (CompareName && ThisName &&  ApplyColor) {
			Image image = obj.GetComponent<Image> ();

			// Starting from alpha 0, this takes about ten one-second steps of contact.
			if (image.color.a < 1f)
			{
				Color tempColor = image.color;
				tempColor.a = tempColor.a + 0.1f;
				ApplyColor = false;
				image.color = tempColor;

				StartCoroutine(ApplyColorWait());
			}else if(IncrementBox)
			{
				IncrementBox = false;
				// The GameManager object must be active, since Find only returns active objects.
				gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
				gm.BoxesIncrement ();
				CurrentColoringObject.SetActive(false);
				gameObject.SetActive (false);
			}


			

		}

	}
	IEnumerator ApplyColorWait(){
		yield return new WaitForSeconds (1f);
		ApplyColor = true;
	}

}
