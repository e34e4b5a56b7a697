/*
 * Makes a UI element a drop target for dragged objects that carry DragMe. A valid drag entering
 * highlights containerImage, and leaving restores the color captured in OnEnable. On a drop whose
 * DragMe imageID equals requiredImageID, this object's own Image becomes fully opaque, the dragged
 * object and the object named "icon" are deactivated, and GameManager's box count is incremented.
 * The two Get helpers share the same checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DropMe : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler {
    public int requiredImageID;
    public Image containerImage;
    public Image receivingImage;
    private Color normalColor;
    public Color highlightColor = Color.yellow;
    public GameManager gm;
    // Use this for initialization
    public void OnEnable (){
        if (containerImage != null)
        {
            normalColor = containerImage.color;
        }
        // Find only sees active objects, so an active GameManager must exist, or GetComponent on
        // the null result throws.
        gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();

    }
    public void OnDrop (PointerEventData data){
        if (containerImage != null)
        {
            containerImage.color = normalColor;
        }
        // receivingImage is only checked for null. The placed image shows on this object's own
        // Image, not on receivingImage.
        if (receivingImage == null)
        {
            return;
        }
        Sprite dropSprite = GetDropSprite(data);
        // Failures return -1, so a requiredImageID of -1 also matches a drag with no DragMe or
        // Image. In that case dropSprite is null and only BoxesIncrement runs.
        if (GetDropSpriteID (data) == requiredImageID) {
            // A matching ID whose Image has no sprite still increments the count but leaves both
            // objects active.
            if (dropSprite != null) {
                Image Receiver = gameObject.GetComponent<Image> ();
                Color tempcolor = Receiver.color;
                tempcolor.a = 1f;
                Receiver.color = tempcolor;
                data.pointerDrag.gameObject.SetActive (false);
                // Needs an active object named icon. After the first successful drop it is
                // inactive, so a later drop reaching this line throws.
                GameObject.Find ("icon").SetActive (false);
            }
            gm.BoxesIncrement ();
        }
    }
    // data.pointerDrag contains into whose drag sprite is being passed 
    public void OnPointerEnter (PointerEventData data){
        if (containerImage == null)
        {

            return;
            
        }
        Sprite dropSprite = GetDropSprite(data);
        // The highlight shows only when the drag carries DragMe and an Image with a sprite.
        if (dropSprite != null)
        {
            containerImage.color = highlightColor;

        }
    }
    // Event triggered when mouse or touch leaves the GameObject.
    public void OnPointerExit (PointerEventData data)
    {
        if (containerImage == null)
        {
            return;
        }

        containerImage.color = normalColor;
    }
    /// Used to derive the sprite of the dragged element.
    private Sprite GetDropSprite(PointerEventData data)
    {
        // Returns null when there is no dragged object, no DragMe or no Image.
        var originalObj = data.pointerDrag;
        if (originalObj == null)
        {
            return null;
        }

        var dragMe = originalObj.GetComponent<DragMe>();
        if (dragMe == null)
        {
            return null;
        }

        var srcImage = originalObj.GetComponent<Image>();
        if (srcImage == null)
        {
            return null;
        }

        return srcImage.sprite;
    }
    private int GetDropSpriteID(PointerEventData data)
    {
        var originalObj = data.pointerDrag;
        if (originalObj == null)
        {
            return -1;
        }

        var dragMe = originalObj.GetComponent<DragMe>();
        if (dragMe == null)
        {
            return -1;
        }

        var srcImage = originalObj.GetComponent<Image>();
        if (srcImage == null)
        {
            return -1;
        }
        // The Image check only gates the result; the ID itself comes from DragMe.
        return dragMe.imageID;
    }
}
