/*
 * Shows one hint in a UI Text three seconds after start, picking it either in sequence or at
 * random.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class hintLoading : MonoBehaviour
{

    public string[] hints;
    public GameObject hint_text;
    public int hintsIndex;
    public bool isLinear;
    void Start()
    {
        StartCoroutine(ShowHints());
    }

    public IEnumerator ShowHints()
    {
        // In linear mode the index advances before use, so a start value of 0 shows the second
        // hint.
        if (isLinear)
            hintsIndex+=1;
        else
            hintsIndex = Random.Range(0, hints.Length);

        if (Time.timeScale == 0)
            yield return new WaitForSecondsRealtime(3f);
        else
            yield return new WaitForSeconds(3f);

        // Past the end, -1 is stored so the next linear call shows index 0.
        if (hintsIndex < hints.Length)
            hint_text.GetComponent<UnityEngine.UI.Text>().text = hints[hintsIndex];
        else
            hintsIndex = -1;
    }
}
