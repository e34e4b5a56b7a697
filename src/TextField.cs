/*
 * Holds an inspector-set string and integer limit; no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextField : MonoBehaviour {
	
	public string TextFieldInfo;

	public int TextLimit;

	void Start () {
	}
	
	void Update () {
	}
		
}
