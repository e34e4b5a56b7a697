// Stand-in for NGUI's TweenRotation and UILabel: while enabled the tween turns its transform from `from`
// to `to` over its duration, then disables itself; the label keeps its text.
using UnityEngine;

public class TweenRotation : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1;
    float factor;

    public void ResetToBeginning() => factor = 0;

    void Update()
    {
        factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
        if (factor >= 1) enabled = false;
    }
}

public class UILabel : MonoBehaviour
{
    public string text;
}
