using UnityEngine;
using System.Collections;

/* Small script to deal with particle effect randomization issues "burst effects" at popular frame rates.
 * Emission is disabled on enable and turned back on one frame later.
*/
public class CFX_ShurikenThreadFix : MonoBehaviour {
	private ParticleSystem[] systems;
	
	void OnEnable () {
		// Fetched on every enable, so it reflects the children present at that moment.
		systems = GetComponentsInChildren<ParticleSystem>();
		
		foreach (ParticleSystem s in systems)
		{
			s.enableEmission = false;
		}
		
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame() {
		// Resumes after one frame; Play(true) also restarts child systems.
		yield return null;
		
		foreach (ParticleSystem s in systems)
		{
			s.enableEmission = true;
			s.Play(true);
		}
	}
}
