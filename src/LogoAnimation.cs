/*
 * Keeps switching a material's colour at random. White holds for 2 to 2.8 seconds and black for 0
 * to 0.8 seconds, and each run starts the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LogoAnimation : MonoBehaviour
{
    public Material MaterialUse;
    IEnumerator LogoWait()
    {
        // Random.Range with ints excludes the maximum, so this is 0 or 1.
        int colortype = Random.Range(0, 2);
        float timer;
        timer = Random.Range(0f, 0.8f);
        if (colortype == 0)
        {
            MaterialUse.SetColor("_Color", Color.white);
            timer += 2f;
        }
        else
        {
            MaterialUse.SetColor("_Color", Color.black);
        }
        
        yield return new WaitForSeconds(timer);
        StartCoroutine(LogoWait());
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LogoWait());
    }

    // Update is called once per frame
    void Update()
    {

    }
}
