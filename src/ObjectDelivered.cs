/*
 * Handles a carried cube reaching its drop zone. On touching a CubeDrop-tagged collider it calls
 * PickObjects.ObjectsNull, keeps only its yaw, removes the cube's minimap item, fires Cube_Drop,
 * hides the cube and disables itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectDelivered : MonoBehaviour
{
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }

    [SerializeField]
    public TriggerEvent Cube_Drop;
    public GameObject PickObjectsObject;
    // Start is called before the first frame update

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider obj)
    {
        if(obj.tag == "CubeDrop")
        {
            PickObjectsObject.GetComponent<PickObjects>().ObjectsNull();
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            // Both tags are cleared so that neither object starts a drop again.
            gameObject.tag = "Untagged";
            obj.gameObject.tag = "Untagged";
            obj.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Cube_Drop.Invoke();
            obj.gameObject.SetActive(false);
            gameObject.GetComponent<ObjectDelivered>().enabled = false;
        }
    }
}
