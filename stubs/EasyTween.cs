// Stand-in for the UI tween package (EasyTween, namespace UITween): each call toggles its panel (its own object), opening
// (activating) it or closing (deactivating) it. No animation is played.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    bool open;

    public void OpenCloseObjectAnimation()
    {
        open = !open;
        gameObject.SetActive(open);
    }
}

namespace UITween
{
    /// <summary>The package's namespace, which the scripts import.</summary>
    enum TweenState { Closed, Open }
}
