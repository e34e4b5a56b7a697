using UnityEngine;
using UnityEngine.UI;

public class CaptureScreen : MonoBehaviour {
		private int num;
		public int SuperSize = 4;
	// Use this for initialization
	void Start () {
		// The counter persists in PlayerPrefs, so file numbers continue across sessions, starting
		// at 1.
		num = PlayerPrefs.GetInt ("Screenshot", 1 );
	}
	
	// Update is called once per frame
	void Update () {

			if( Input.GetKeyDown( KeyCode.K ) )
				{
					// Post-increment: the file uses the current number, and the next one is saved.
					// SuperSize multiplies the capture resolution.
					Application.CaptureScreenshot ("Screenshot" + num++ + ".png", SuperSize ); 
					PlayerPrefs.SetInt ("Screenshot" , num);
				}

	}
}
