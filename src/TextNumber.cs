/*
 * Holds a single inspector-set integer; its methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextNumber: MonoBehaviour {
	public int number;

		
		void Start () {
		}
		
		void Update () {
		}
}
