/*
 * Marks a carryable object and reacts to where it lands once CanTrigger is set and it sits on
 * layer 15. Hitting a layer-0 object plays GameOver, hides the player UI and reports a game over
 * after four seconds. Hitting a layer-16 object counts a delivery, fires Success and removes this
 * component. C_Type tells PickObjects which pickup animation to use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class PickType : MonoBehaviour
{
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent Success;
    private GameManager gm;
    public CarType C_Type;
    public bool CanTrigger;
    public enum CarType
    {
        OnTable,
        OnGround,
    }
    public GameObject Character, PlayerUI;

    // Use this for initialization
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision other)
    {
        // CanTrigger is set by PickObjects when the object is picked up.
        if (CanTrigger == true && gameObject.layer == 15)
        {
            if (other.gameObject.layer == 0)
            {
                Character.GetComponent<Animator>().SetTrigger("GameOver");
                // Cleared so only the first ground hit starts a failure.
                CanTrigger = false;
                Character.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement = false;
                PlayerUI.SetActive(false);
                StartCoroutine(GameFail());
            }
            if (other.gameObject.layer == 16)
            {
                gm.BoxesIncrement();
                Success.Invoke();
                // Removing the component stops this object from counting any further deliveries.
                Destroy(gameObject.GetComponent<PickType>());
            }
        }
    }

    IEnumerator GameFail()
    {
        yield return new WaitForSeconds(4);
        gm.GameOverIncrement();
    }

    public void ChangeTypeEnum()
    {
        if (C_Type == PickType.CarType.OnGround)
        {
            C_Type = CarType.OnTable;
        }
        else
        {
            C_Type = CarType.OnGround;
        }
    }
}
