/*
 * Runs this object's EasyTween animation; callers schedule PlayAnim through Invoke after delay
 * seconds.
 */
using UnityEngine;

public class PlayUIAnim : MonoBehaviour
{
    public float delay;
    public void PlayAnim()
    {
        GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }
}
