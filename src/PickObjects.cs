/*
 * Drives the player's carry, drop and chore actions from collisions, triggers and button
 * callbacks. A collision with a layer-15 object shows CarBTN and records it in CurrentBox.
 * PickObjectAnimation then starts a pickup animation and copies that object into Extra, and
 * ObjectPicked either attaches it to the hand or lets it go, depending on PickOption. Each chore
 * (vacuuming, washing, painting, digging) disables Spray and runs a coroutine that restarts
 * itself, changing a sprite's or image's alpha in 0.1 steps until a counter passes its limit. It
 * then restores the controls and fires an event. While something is carried, ObjectsPicked is
 * false and layer-15 collisions no longer touch CarBTN or CurrentBox.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;

public class PickObjects : MonoBehaviour
{
    /// <summary>
    /// Parameterless UnityEvent marked Serializable so the event fields below can be wired in the
    /// Inspector.
    /// </summary>
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent Talk;
    [SerializeField]
    public TriggerEvent Anim_Finish;
    [SerializeField]
    public TriggerEvent Object_Picked;
    [SerializeField]
    public TriggerEvent Wash_Trigger;
    [SerializeField]
    public TriggerEvent Puzzle_Invoke;
    /// <summary>
    /// True means the next ObjectPicked call grabs Extra and false means it releases it;
    /// PickObjectsWithClick acts only while this is false.
    /// </summary>
    public bool PickOption = true;
    /// <summary>
    /// False while an object is carried, so OnCollisionEnter and OnCollisionExit leave CurrentBox
    /// pointing at the held object.
    /// </summary>
    bool ObjectsPicked = true;
    string temp = string.Empty;
    public GameManager gm;
    public Button CarBTN;
    public GameObject CurrentBox, RightHand;
    public GameObject[] FinalPoints;
    public string[] SummaryPoints;
    public Text SummaryText;
    public GameObject Arrow;
    public GameObject Trash;
    public GameObject WorkSound;
    /// <summary>
    /// Keeps the chosen object for ObjectPicked even if OnCollisionExit clears CurrentBox while the
    /// pickup animation plays.
    /// </summary>
    GameObject Extra;

    /// <summary>
    /// Counts ColorFillWait steps for one click; with limit 5, a click adds 0.5 alpha over six
    /// half-second waits (five raising steps, then the finishing one).
    /// </summary>
    public int count;
    public int limit = 5;
    public Image WallPaint;
    public Button Spray;
    public SpriteRenderer[] Dirt;
    public SpriteRenderer[] Foam;
    /// <summary>
    /// Shared tick counter for VacuumCleanerWait and WashCarWait, reset to 0 whenever either chore
    /// starts.
    /// </summary>
    int washcount;
    /// <summary>
    /// True makes the wash pass fade the dirt and build up foam; once the first wash completes it
    /// becomes false, and every later WashCar runs the rinse pass that fades the foam.
    /// </summary>
    bool WashOrDry = true;
    public GameObject Bubbles;
    /// <summary>
    /// Stays 0 until the first DigHole call, then 1, so the first click digs and every later click
    /// plants.
    /// </summary>
    int countAnim;

    // Use this for initialization
    void Start()
    {
        // Needs a scene object named GameManager that carries a GameManager component;
        // BoxesDelivered and MissionIncrement are read from it.
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision obj)
    {
        // Layer 15 is the carryable layer, the same layer PickType checks before reacting to its
        // own collisions.
        if (obj.gameObject.layer == 15 && ObjectsPicked)
        {
            CarBTN.gameObject.SetActive(true);
            CurrentBox = obj.gameObject;
        }

        if (obj.gameObject.tag == "Talk")
        {
            if (obj.gameObject.GetComponent<Animator>() != null)
            {
                obj.gameObject.GetComponent<Animator>().SetTrigger("InfTalk");
            }

            // Uses the other object's own height so LookAt turns it only around the vertical axis
            // to face the player.
            Vector3 look = new Vector3(gameObject.transform.position.x, obj.gameObject.transform.position.y, gameObject.transform.position.z);
            obj.gameObject.transform.LookAt(look);
            gameObject.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement = true;
            Talk.Invoke();

        }
    }

    void OnCollisionExit(Collision obj)
    {
        // Mirrors OnCollisionEnter: hides the button and forgets the object, unless something is
        // being carried.
        if (obj.gameObject.layer == 15 && ObjectsPicked)
        {
            CarBTN.gameObject.SetActive(false);
            CurrentBox = null;
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        // Stores the seat in Trash for VacuumCleanerWait to fade, shows the Spray button and holds
        // the player in place; OnTriggerExit undoes all three.
        if (obj.tag == "ToiletSeat")
        {
            Trash = obj.gameObject;
            Spray.gameObject.SetActive(true);
            gameObject.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement = true;
        }
    }

    void OnTriggerExit(Collider obj)
    {
        if (obj.tag == "ToiletSeat")
        {
            Trash = null;
            Spray.gameObject.SetActive(false);
            gameObject.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement = false;
        }
    }

    /// <summary>
    /// Button callback for the seat chore; Trash must already be set by OnTriggerEnter.
    /// </summary>
    public void VacuumCleaner()
    {
        Spray.interactable = false;
        gameObject.GetComponent<Animator>().SetBool("Vacuum", true);
        washcount = 0;
        if (WorkSound != null)
        {
            WorkSound.SetActive(true);
        }
        StartCoroutine(VacuumCleanerWait());
    }

    /// <summary>
    /// Each one-second tick lowers the alpha of the first SpriteRenderer under Trash by 0.1.
    /// washcount climbs from 0 and the run ends on the tick where it is 11, so twelve ticks remove
    /// 1.2 alpha, enough to take a fully opaque sprite past zero.
    /// </summary>
    IEnumerator VacuumCleanerWait()
    {
        yield return new WaitForSeconds(1);

        Color col = Trash.GetComponentInChildren<SpriteRenderer>().color;
        col.a -= 0.1f;
        Trash.GetComponentInChildren<SpriteRenderer>().color = col;

        if (washcount > 10)
        {
            gameObject.GetComponent<Animator>().SetBool("Vacuum", false);
            gameObject.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement = false;
            Spray.interactable = true;
            Spray.gameObject.SetActive(false);
            CarBTN.interactable = true;
            if (WorkSound != null)
            {
                WorkSound.SetActive(false);
            }
            Wash_Trigger.Invoke();
        }
        else
        {
            // StartCoroutine runs only up to the new routine's one-second wait, so washcount++ on
            // the next line always happens before that routine checks it.
            StartCoroutine(VacuumCleanerWait());
            washcount++;
        }
    }

    /// <summary>
    /// Removes the carried object from play: detaches and deactivates it, restores the flags so new
    /// pickups are detected again, and returns the animator to "Normal". CurrentBox must not be
    /// null.
    /// </summary>
    public void ObjectsNull()
    {
        CarBTN.gameObject.SetActive(false);
        Extra = null;
        PickOption = true;
        CurrentBox.transform.parent = null;
        CurrentBox.SetActive(false);
        CurrentBox = null;
        ObjectsPicked = true;

        gameObject.GetComponent<Animator>().SetBool("PickTable", false);
        CarBTN.gameObject.SetActive(false);
        gameObject.GetComponent<Animator>().SetTrigger("Normal");
    }

    /// <summary>
    /// Picks the animation from the object's PickType: OnGround fires the PickGround trigger and
    /// OnTable sets the PickTable bool. Movement stays locked until ObjectPicked unlocks it.
    /// </summary>
    public void PickObjectAnimation()
    {
        if (CurrentBox.GetComponent<PickType>().C_Type == PickType.CarType.OnGround)
        {
            gameObject.GetComponent<Animator>().SetTrigger("PickGround");
        }
        else if (CurrentBox.GetComponent<PickType>().C_Type == PickType.CarType.OnTable)
        {
            gameObject.GetComponent<Animator>().SetBool("PickTable", true);
        }

        gameObject.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement = true;
        CarBTN.gameObject.SetActive(false);
        temp = CurrentBox.name;
        Extra = CurrentBox;
    }

    public void ObjectPicked()
    {
        // Set from PickOption before the branch flips it: grabbing makes the body kinematic with
        // its collider off so it follows the hand, and releasing reverses both.
        Extra.GetComponent<Rigidbody>().isKinematic = PickOption;
        Extra.GetComponent<BoxCollider>().enabled = !PickOption;

        if (PickOption)
        {
            PickOption = false;
            ObjectsPicked = false;
            Vector3 CanLookAt = new Vector3(Extra.transform.position.x, gameObject.transform.position.y, Extra.transform.position.z);
            gameObject.transform.LookAt(CanLookAt);
            // Parents to RightHand's parent rather than RightHand, so the local offsets below are
            // relative to that parent.
            Extra.transform.parent = RightHand.transform.parent;

            // Names containing "plate" or "planter", or exactly "tray", get a fitted pose, and the
            // planter is also scaled to 0.25. Any other object only gets a position and keeps its
            // current rotation.
            if (Extra.name.Contains("plate"))
            {
                Extra.transform.localPosition = new Vector3(0.069f, 0.673f, -0.025f);
                Extra.transform.localRotation = Quaternion.Euler(new Vector3(-1.88559f, -170.1572f, -79.25116f));
            }
            else if (Extra.name.Contains("planter"))
            {
                Extra.transform.localPosition = new Vector3(-0.044f, 0.591f, -0.053f);
                Extra.transform.localRotation = Quaternion.Euler(new Vector3(-17.27518f, -115.4759f, -160.6783f));
                Extra.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            }
            else if (Extra.name == "tray")
            {
                Extra.transform.localPosition = new Vector3(0.092f, 0.515f, 0.193f);
                Extra.transform.localRotation = Quaternion.Euler(new Vector3(-24.84839f, -78.90747f, -154.6802f));
            }
            else
            {
                Extra.transform.localPosition = new Vector3(0.034f, 0.549f, -0.011f);
            }

            gameObject.GetComponent<Animator>().SetBool("PickTable", false);
            CurrentBox = Extra;
            // From now on PickType reacts to this object's collisions with the ground or a
            // delivery point.
            CurrentBox.GetComponent<PickType>().CanTrigger = true;

            // Indexed by the deliveries so far: after 2 deliveries, FinalPoints[2] is shown, the
            // arrow aims at it and SummaryPoints[2] is displayed. Both arrays need more entries
            // than gm.BoxesDelivered.
            if (FinalPoints.Length != 0)
            {
                FinalPoints[gm.BoxesDelivered].SetActive(true);
                Arrow.GetComponent<LookAt>().target = FinalPoints[gm.BoxesDelivered];
                SummaryText.text = SummaryPoints[gm.BoxesDelivered];
                Debug.Log("!$! ObjectPicked = " + SummaryText.text);
            }
            CarBTN.gameObject.SetActive(true);
            Object_Picked.Invoke();
        }
        else
        {
            // Release branch: the flags go back so layer-15 collisions are tracked again, and the
            // object is detached but stays active with physics restored above.
            PickOption = true;
            ObjectsPicked = true;
            CurrentBox.transform.parent = null;

            gameObject.GetComponent<Animator>().SetBool("PickTable", false);
            CarBTN.gameObject.SetActive(false);
        }
        // Ends, in both branches, the movement lock set by PickObjectAnimation.
        gameObject.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement = false;
    }

    public void PuzzleGame()
    {
        Puzzle_Invoke.Invoke();
    }

    /// <summary>
    /// Unlike VacuumCleaner, this also disables CarBTN for the whole wash.
    /// </summary>
    public void WashCar()
    {
        washcount = 0;
        gameObject.GetComponent<Animator>().SetBool("Wash", true);
        Spray.interactable = false;
        CarBTN.interactable = false;
        if (WorkSound != null)
        {
            WorkSound.SetActive(true);
        }
        StartCoroutine(WashCarWait());
    }

    /// <summary>
    /// Uses the same twelve one-second ticks as the vacuum, so every sprite's alpha changes by 1.2
    /// in total. The wash pass fades Dirt, raises Foam and shows Bubbles; the rinse pass fades Foam
    /// and hides Bubbles.
    /// </summary>
    IEnumerator WashCarWait()
    {
        yield return new WaitForSeconds(1);
        if (WashOrDry)
        {
            Bubbles.SetActive(true);
            foreach (var dirt in Dirt)
            {
                Color col = dirt.color;
                col.a -= 0.1f;
                dirt.color = col;
            }
            foreach (var dirt in Foam)
            {
                Color col = dirt.color;
                col.a += 0.1f;
                dirt.color = col;
            }
        }
        else
        {
            foreach (var dirt in Foam)
            {
                Color col = dirt.color;
                col.a -= 0.1f;
                dirt.color = col;
            }
            Bubbles.SetActive(false);
        }
        if (washcount > 10)
        {
            gameObject.GetComponent<Animator>().SetBool("Wash", false);
            gameObject.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement = false;
            Spray.interactable = true;
            Spray.gameObject.SetActive(false);
            CarBTN.interactable = true;
            // Nothing here sets it back to true, so every later wash is a rinse.
            WashOrDry = false;
            if (WorkSound != null)
            {
                WorkSound.SetActive(false);
            }
            Wash_Trigger.Invoke();
        }
        else
        {
            StartCoroutine(WashCarWait());
            washcount++;
        }
    }
    
    /// <summary>
    /// Each click plays Punch and adds one click's worth of alpha to WallPaint through
    /// ColorFillWait.
    /// </summary>
    public void PaintWall()
    {
        gameObject.GetComponent<Animator>().SetTrigger("Punch");
        Spray.interactable = false; // Not to be clicked again

        StartCoroutine(ColorFillWait());
    }

    IEnumerator ColorFillWait()
    {
        yield return new WaitForSeconds(0.5f);

        if (count < limit)
        {
            Color col = WallPaint.color;
            col.a += 0.1f;
            WallPaint.color = col;
            count++;
            StartCoroutine(ColorFillWait());
        }

        else
        {
            // Reset so the next click again gets the full limit of steps.
            count = 0;
            Spray.interactable = true; // To be clicked again
            // The mission counts only on the click that finishes filling: its limit steps of 0.1
            // started below full alpha.
            if (WallPaint.color.a >= 1f && WallPaint.color.a - 0.1f * limit < 1f)
            {
                gm.MissionIncrement();
            }
        }
    }
    /// <summary>
    /// The first call plays HammerOpen and, two seconds later, re-enables Spray and shows "Bow
    /// Seeds". Every later call plays "plant" and fires Anim_Finish after two seconds.
    /// </summary>
    public void DigHole()
    {
        Spray.interactable = false; // Not to be clicked again
        if (countAnim == 0)
        {
            gameObject.GetComponent<Animator>().SetTrigger("HammerOpen");
            countAnim += 1;
            StartCoroutine(DigHoleWait());
        }
        else
        {
            gameObject.GetComponent<Animator>().SetTrigger("plant");
            StartCoroutine(DigHoleWaitFinish());
        }
    }
    IEnumerator DigHoleWait()
    {
        yield return new WaitForSeconds(2);
        Spray.interactable = true;
        SummaryText.text = "Bow Seeds";
    }
    IEnumerator DigHoleWaitFinish()
    {
        yield return new WaitForSeconds(2);
        Spray.interactable = true;
        Anim_Finish.Invoke();
    }

    /// <summary>
    /// Drops the held object only while PickOption is false; Car-tagged objects are thrown with
    /// velocity changes of 2 upward and 7 forward along the player's own axes.
    /// </summary>
    public void PickObjectsWithClick()
    {
        if (!PickOption)
        {
            PickOption = true;
            gameObject.GetComponentInParent<Animator>().SetFloat("PickCar", 0);
            if (CurrentBox.tag == "Car")
            {
                gameObject.GetComponentInParent<Animator>().SetBool("PickCar", false);
                CurrentBox.GetComponent<Rigidbody>().isKinematic = false; // a kinematic body ignores forces
                CurrentBox.GetComponent<Rigidbody>().AddForce(transform.up * 2, ForceMode.VelocityChange);
                CurrentBox.GetComponent<Rigidbody>().AddForce(transform.forward * 7, ForceMode.VelocityChange);
            }
            else
            {
                gameObject.GetComponentInParent<Animator>().SetFloat("PickCrate", 0);
            }
            if (CurrentBox.GetComponent<Rigidbody>() != null)
            {
                CurrentBox.GetComponent<Rigidbody>().isKinematic = false;
                CurrentBox.GetComponent<Rigidbody>().useGravity = true;
            }
            CurrentBox.transform.parent = null;
            // Keeps only the player's yaw so the dropped object lands upright, facing the player's
            // direction.
            CurrentBox.transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            if (CurrentBox.GetComponent<BoxCollider>() != null)
            {
                CurrentBox.GetComponent<BoxCollider>().enabled = true;
            }
            // Carried characters get root motion switched off and their Pick bool cleared.
            if (CurrentBox.gameObject.tag == "Human" || CurrentBox.gameObject.tag == "Thief")
            {
                CurrentBox.gameObject.GetComponent<Animator>().applyRootMotion = false;
                CurrentBox.gameObject.GetComponent<Animator>().SetBool("Pick", false);
            }
            ObjectsPicked = true;
            Object_Picked.Invoke();
            CarBTN.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Turns the player toward item at the player's own height, so only the yaw changes.
    /// </summary>
    public void LookAtObject(GameObject item)
    {
        Vector3 look = new Vector3(item.transform.position.x, gameObject.transform.position.y, item.transform.position.z);
        gameObject.transform.LookAt(look);
    }

    public void MovePlayer()
    {

    }
}
