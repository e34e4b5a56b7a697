using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drag source for DropMe slots. While a drag lasts, an object named "icon" shows this item's sprite
/// and follows the pointer; DropMe hides it on a matching drop, and it is removed when the drag ends.
/// </summary>
public class DragMe : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    public int imageID;
    private GameObject draggingIcon;

    public void OnBeginDrag (PointerEventData data){
        draggingIcon = new GameObject ("icon");
        Canvas canvas = GetComponentInParent<Canvas> ();
        if (canvas != null)
        {
            draggingIcon.transform.SetParent (canvas.transform);
        }
        Image image = draggingIcon.AddComponent<Image> ();
        image.sprite = GetComponent<Image> ().sprite;
        // The icon must not catch the pointer, or the slot under it would never get the drop.
        image.raycastTarget = false;
        OnDrag (data);
    }

    public void OnDrag (PointerEventData data){
        if (draggingIcon != null)
        {
            draggingIcon.transform.position = data.position;
        }
    }

    public void OnEndDrag (PointerEventData data){
        if (draggingIcon != null)
        {
            Destroy (draggingIcon);
        }
    }
}
