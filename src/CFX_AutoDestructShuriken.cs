using UnityEngine;
using System.Collections;

//This script destroys the particle system after all particles have faded.
[RequireComponent(typeof (ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
	public bool OnlyDeactivate;

	void OnEnable() {
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive() {
		while (true) {
			// Polls every half second; IsAlive(true) also counts child particle systems.
			yield return new WaitForSeconds(0.5f);
			if (!GetComponent<ParticleSystem>().IsAlive(true)) {
				if (OnlyDeactivate)
				{
					gameObject.SetActive(false);
				}
				else
					Destroy(gameObject); 
				// Stops polling; re-enabling the object starts a new check.
				break;
			}
		}
	}
}
