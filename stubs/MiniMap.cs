// Stand-in for the UGUI minimap package: the map keeps its target and camera; an item keeps a map icon
// that it hides or removes.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
    public GameObject PlayerCamera;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject Icon;

    void Awake() => Icon = new GameObject(name + " map icon");

    public void HideItem() => Icon.SetActive(false);

    public void DestroyItem(bool immediate) => Destroy(Icon);
}
