/*
 * Exercises the chore-level PickObjects player and the smaller scripts around it: carrying,
 * delivering, dropping and throwing objects, timed chores, talking, patients and hospital
 * equipment, trigger zones, doors and clocks. Each outcome is checked through component state,
 * UnityEvent listeners and counters. Player builds a started level and wires the player's buttons,
 * hand, arrow, summary text and its single kitchen delivery point. Carried builds on that by
 * putting a box in the player's hand with the same collision, pick animation and ObjectPicked
 * sequence that CarryAndDeliver checks step by step. Timed checks call Engine.Run for slightly
 * more than a deadline, so each one falls clearly on one side of it.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>
/// Every fact starts on the fresh engine and build list that the GameTest constructor sets up.
/// </summary>
public class ChoreTests : GameTest
{
    /// <summary>The top-down player who carries and does the chores, in a started level.</summary>
    static PickObjects Player()
    {
        // Loading level 1 of scene 1 first means the player and its game manager exist before the
        // player is looked up and wired.
        Level();
        var player = Obj<PickObjects>("Player");
        // The top-down controller and the Animator are added because tests read LockMovement
        // through Locked and read Animator bools such as PickGround and GameOver.
        Add<vTopDownController>(player.gameObject);
        Add<Animator>(player.gameObject);
        player.CarBTN = Obj<Button>("CarButton", null, false);
        player.RightHand = Obj("RightHand", Obj("Hand", player.gameObject));
        player.Spray = Obj<Button>("Spray", null, false);
        player.SummaryText = Obj<Text>("Summary");
        player.Arrow = Obj<LookAt>("Arrow").gameObject;
        // There is one final point and one summary line at index 0, which ObjectPicked shows, aims
        // the arrow at and writes into SummaryText, as CarryAndDeliver asserts.
        player.FinalPoints = new[] { Obj("Kitchen", null, false) };
        player.SummaryPoints = new[] { "Take it to the kitchen" };
        Play();
        Engine.Frame();
        return player;
    }

    /// <summary>
    /// The chores set this flag while the player is busy and clear it when they finish, so it shows
    /// whether an action is still running.
    /// </summary>
    static bool Locked(PickObjects player) => player.GetComponent<vTopDownController>().LockMovement;

    /// <summary>
    /// Returns a box that is already in the player's hand; name defaults to "box", and
    /// ThrowingACarriedCar passes "Toy car".
    /// </summary>
    static PickType Carried(PickObjects player, string name = "box")
    {
        var box = Obj<PickType>(name);
        // The box gets the same layer and OnGround type that CarryAndDeliver gives it before the
        // collision that offers the pick-up.
        box.gameObject.layer = 15;
        box.C_Type = PickType.CarType.OnGround;
        Add<Rigidbody>(box.gameObject);
        Add<BoxCollider>(box.gameObject);
        // Character and PlayerUI are wired because dropping the box sets GameOver on the player's
        // Animator and hides PlayerUI.
        box.Character = player.gameObject;
        box.PlayerUI = Obj("PlayerUI");
        Play();
        Engine.Frame();
        // The collision is delivered by SendMessage, and the animation and pick calls then run in
        // the order CarryAndDeliver verifies.
        player.gameObject.SendMessage("OnCollisionEnter", new Collision(box.gameObject));
        player.PickObjectAnimation();
        player.ObjectPicked();
        return box;
    }

    /// <summary>
    /// Walks the whole carry cycle: the pick-up offer, the pick animation, attaching the box to the
    /// hand, and delivery into a drop zone tagged CubeDrop.
    /// </summary>
    [Fact]
    public void CarryAndDeliver()
    {
        var player = Player();
        var box = Obj("box");
        box.layer = 15;
        Add<PickType>(box).C_Type = PickType.CarType.OnGround;
        Play();
        // Touching an OnGround object only offers the pick-up: the car button appears, and nothing
        // is attached yet.
        player.gameObject.SendMessage("OnCollisionEnter", new Collision(box));
        Assert.True(player.CarBTN.gameObject.activeSelf);
        // Starting the pick animation sets PickGround, locks movement and hides the offer button
        // again.
        player.PickObjectAnimation();
        Assert.True(player.GetComponent<Animator>().GetBool("PickGround"));
        Assert.True(Locked(player));
        Assert.False(player.CarBTN.gameObject.activeSelf);

        // The Rigidbody and BoxCollider are added just before ObjectPicked, which makes the body
        // kinematic and disables the collider so the carried box stops reacting to physics.
        Add<Rigidbody>(box);
        Add<BoxCollider>(box);
        bool picked = false;
        player.Object_Picked.AddListener(() => picked = true);
        player.ObjectPicked();
        Assert.True(box.GetComponent<Rigidbody>().isKinematic);
        Assert.False(box.GetComponent<BoxCollider>().enabled);
        // Sharing RightHand's parent puts the box under the "Hand" object, at the fixed local
        // offset checked on the next line.
        Assert.Same(player.RightHand.transform.parent, box.transform.parent);
        Assert.Equal(new Vector3(0.034f, 0.549f, -0.011f), box.transform.localPosition);
        Assert.True(box.GetComponent<PickType>().CanTrigger);
        Assert.True(player.FinalPoints[0].activeSelf);
        Assert.Same(player.FinalPoints[0], player.Arrow.GetComponent<LookAt>().target);
        Assert.Equal("Take it to the kitchen", player.SummaryText.text);
        Assert.True(picked);
        Assert.False(Locked(player));

        // ObjectDelivered on the box needs the player object, and the drop zone carries a minimap
        // item whose Icon must end up cleared.
        var delivered = Add<ObjectDelivered>(box);
        delivered.PickObjectsObject = player.gameObject;
        var drop = Obj("DropZone");
        drop.tag = "CubeDrop";
        var icon = Add<bl_MiniMapItem>(drop);
        Play();
        bool dropped = false;
        delivered.Cube_Drop.AddListener(() => dropped = true);
        // The box receives OnTriggerEnter with the drop zone's collider. After one frame the box,
        // the zone and the ObjectDelivered component are all off, and Cube_Drop has fired.
        box.SendMessage("OnTriggerEnter", Add<BoxCollider>(drop));
        Engine.Frame();
        Assert.False(box.activeSelf);
        Assert.False(icon.Icon);
        Assert.True(dropped);
        Assert.False(drop.activeSelf);
        Assert.False(delivered.enabled);
        Assert.False(player.CarBTN.gameObject.activeSelf);
    }

    [Fact]
    public void CarriedObjectOnTheDeliveryPointCountsOnce()
    {
        var player = Player();
        // The box starts in hand; it is then touched twice by an object on layer 16, with a frame
        // in between.
        var box = Carried(player);
        bool success = false;
        box.Success.AddListener(() => success = true);
        var point = Obj("DeliveryPoint");
        point.layer = 16;
        box.gameObject.SendMessage("OnCollisionEnter", new Collision(point));
        Engine.Frame();
        // Even with a second contact, BoxesDelivered is 1, Success fired and the box has no
        // PickType left, so the delivery is counted once.
        box.gameObject.SendMessage("OnCollisionEnter", new Collision(point));
        Assert.True(success);
        Assert.Equal(1, player.gm.BoxesDelivered);
        Assert.Null(box.GetComponent<PickType>());

        // A later ObjectPicked leaves the delivered box unparented and sets PickOption.
        player.ObjectPicked();
        Assert.Null(box.transform.parent);
        Assert.True(player.PickOption);
    }

    [Fact]
    public void CarriedObjectDroppedEndsTheGame()
    {
        var player = Player();
        var box = Carried(player);
        // The box touches a plain "Floor" object with no layer set. That at once sets GameOver on
        // the player's Animator and hides the box's PlayerUI.
        box.gameObject.SendMessage("OnCollisionEnter", new Collision(Obj("Floor")));
        Assert.True(player.GetComponent<Animator>().GetBool("GameOver"));
        Assert.False(box.PlayerUI.activeSelf);
        // GameOverScore is still 0 at 3.9 s and 1 at 4.1 s, so the increment lands between those
        // times.
        Engine.Run(3.9f);
        Assert.Equal(0, player.gm.GameOverScore);
        Engine.Run(0.2f);
        Assert.Equal(1, player.gm.GameOverScore);
        // ChangeTypeEnum moves the box from OnGround to OnTable.
        box.ChangeTypeEnum();
        Assert.Equal(PickType.CarType.OnTable, box.C_Type);
    }

    [Fact]
    public void ThrowingACarriedCar()
    {
        var player = Player();
        var car = Carried(player, "Toy car");
        // The "Car" tag makes PickObjectsWithClick throw the object instead of placing it. The
        // object gets velocity (0, 2, 7), physics is back on, and it is unparented.
        car.tag = "Car";
        player.PickObjectsWithClick();
        Assert.Equal(new Vector3(0, 2, 7), car.GetComponent<Rigidbody>().velocity);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(car.GetComponent<BoxCollider>().enabled);
        Assert.Null(car.transform.parent);
        Assert.False(player.CarBTN.gameObject.activeSelf);

        var target = Obj("Target");
        target.transform.position = new Vector3(5, 3, 0);
        // The target is 3 units up, yet the expected forward has no vertical part, so LookAtObject
        // turns the player horizontally only.
        player.LookAtObject(target);
        Assert.Equal(new Vector3(1, 0, 0), player.transform.forward);
    }

    [Fact]
    public void Chores()
    {
        // MissionsTotal is 2 for the paint-wall steps below, where two paint passes raise
        // MissionsCompleted from 0 to 1.
        var player = Player();
        player.gm.MissionsTotal = 2;
        var seat = Obj("ToiletSeat");
        seat.tag = "ToiletSeat";
        var stain = Obj<SpriteRenderer>("Stain", seat);
        Play();
        // Entering the ToiletSeat trigger shows the spray button and locks movement until the wash
        // ends.
        player.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>(seat));
        Assert.True(player.Spray.gameObject.activeSelf);
        Assert.True(Locked(player));
        int washed = 0;
        player.Wash_Trigger.AddListener(() => washed++);
        player.VacuumCleaner();
        // The stain's alpha is 0.4 after 6.05 s. By 12.05 s Wash_Trigger has fired once, the
        // player is free again and the spray is hidden.
        Engine.Run(6.05f);
        Assert.Equal(0.4f, stain.color.a, 3);
        Engine.Run(6);
        Assert.Equal(1, washed);
        Assert.False(Locked(player));
        Assert.False(player.Spray.gameObject.activeSelf);

        player.Dirt = new[] { Obj<SpriteRenderer>("Dirt") };
        player.Foam = new[] { Obj<SpriteRenderer>("Foam") };
        player.Foam[0].color = new Color(1, 1, 1, 0);
        player.Bubbles = Obj("Bubbles", null, false);
        Play();
        // One WashCar pass over 12.05 s leaves Dirt alpha at -0.2 and Foam at 1.2; a second pass
        // brings Foam to 0 and hides Bubbles.
        player.WashCar();
        Engine.Run(12.05f);
        Assert.Equal(-0.2f, player.Dirt[0].color.a, 3);
        Assert.Equal(1.2f, player.Foam[0].color.a, 3);
        player.WashCar();
        Engine.Run(12.05f);
        Assert.Equal(0f, player.Foam[0].color.a, 3);
        Assert.False(player.Bubbles.activeSelf);
        // washed is 3: one from the toilet and one from each of the two WashCar passes.
        Assert.Equal(3, washed);

        player.WallPaint = Obj<Image>("Wall");
        player.WallPaint.color = new Color(1, 1, 1, 0);
        Play();
        // The first PaintWall pass completes no mission and makes the spray interactable again;
        // only the second pass counts.
        player.PaintWall();
        Engine.Run(3.05f);
        Assert.Equal(0, player.gm.MissionsCompleted);
        Assert.True(player.Spray.interactable);
        player.PaintWall();
        Engine.Run(3.05f);
        Assert.Equal(1, player.gm.MissionsCompleted);

        bool finished = false, puzzle = false;
        player.Anim_Finish.AddListener(() => finished = true);
        // The first DigHole writes "Bow Seeds" to the summary without firing Anim_Finish; the
        // second DigHole fires it.
        player.DigHole();
        Engine.Run(2.05f);
        Assert.Equal("Bow Seeds", player.SummaryText.text);
        Assert.False(finished);
        player.DigHole();
        Engine.Run(2.05f);
        Assert.True(finished);
        player.Puzzle_Invoke.AddListener(() => puzzle = true);
        // PuzzleGame invokes Puzzle_Invoke at once, with no time passing.
        player.PuzzleGame();
        Assert.True(puzzle);
    }

    [Fact]
    public void Talking()
    {
        var player = Player();
        var talker = Obj<Animator>("Neighbour");
        talker.tag = "Talk";
        // The neighbour stands at z = 5. After the collision it faces (0, 0, -1), has InfTalk set,
        // locks the player and fires Talk.
        talker.transform.position = new Vector3(0, 0, 5);
        bool talk = false;
        player.Talk.AddListener(() => talk = true);
        Play();
        player.gameObject.SendMessage("OnCollisionEnter", new Collision(talker.gameObject));
        Assert.True(talker.GetBool("InfTalk"));
        Assert.Equal(new Vector3(0, 0, -1), talker.transform.forward);
        Assert.True(Locked(player));
        Assert.True(talk);

        var patient = Obj<QuestionAnswer>("Patient");
        // The patient shares the level's minimap, whose canvas is disabled one frame after the
        // patient starts.
        patient.MiniMap = player.gm.MiniMap;
        patient.Loading = Obj<EasyTween>("Loading", null, false);
        patient.WalkingPatient = Obj("Walking");
        patient.SittingPatient = Obj("Sitting", null, false);
        patient.UIPlayer = Obj("UIPlayer");
        Play();
        Engine.Frame();
        Assert.False(player.gm.MiniMap.GetComponent<Canvas>().enabled);
        // Loading is shown by 3 s and hidden again by 4.05 s, when the walking model is swapped
        // for the sitting one and UIPlayer is hidden.
        Engine.Run(3);
        Assert.True(patient.Loading.gameObject.activeSelf);
        Engine.Run(1.05f);
        Assert.False(patient.Loading.gameObject.activeSelf);
        Assert.False(patient.WalkingPatient.activeSelf);
        Assert.True(patient.SittingPatient.activeSelf);
        Assert.False(patient.UIPlayer.activeSelf);

        var nurse = Obj<PointsScript>("Nurse");
        nurse.TagsToTrigger = new[] { "Player" };
        nurse.DestroyItem = false;
        Add<Animator>(nurse.gameObject);
        // The player is tagged "Player" to match the nurse's TagsToTrigger; DestroyItem false
        // keeps the nurse around after the trigger.
        player.tag = "Player";
        Play();
        nurse.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>(player.gameObject));
        nurse.AnimationPlay("Wave");
        Assert.True(nurse.GetComponent<Animator>().GetBool("Wave"));
    }

    [Fact]
    public void HospitalEquipment()
    {
        var scanner = Obj<DoctorEquipmentPerform>("MRI");
        // The MRIMove clip's speed shows the scan direction: 1 for a forward scan, 0 when stopped
        // and -1 for a reverse scan.
        var clip = Add<Animation>(scanner.gameObject)["MRIMove"];
        scanner.operate = Obj<Button>("Operate");
        var image = Add<Image>(scanner.operate.gameObject);
        scanner.Loading = Obj<EasyTween>("Loading", null, false);
        int next = 0;
        scanner.Next_Mission.AddListener(() => next++);
        Play();
        Engine.Frame();
        // Before any scan, AnimationCompleteEnd leaves Loading hidden and does not advance
        // Next_Mission.
        scanner.AnimationCompleteEnd();
        Assert.False(scanner.Loading.gameObject.activeSelf);
        scanner.MRIScan();
        Assert.Equal(1f, clip.speed);
        scanner.Stop();
        Assert.Equal(0f, clip.speed);
        // AnimationComplete blocks the operate button and its raycast for about 3 s; after that
        // the next MRIScan plays the clip in reverse.
        scanner.AnimationComplete();
        Assert.False(scanner.operate.interactable);
        Assert.False(image.raycastTarget);
        Engine.Run(3.05f);
        Assert.True(scanner.operate.interactable);
        scanner.MRIScan();
        Assert.Equal(-1f, clip.speed);
        // After the reverse scan, AnimationCompleteEnd shows Loading, and 2.05 s later fires
        // Next_Mission once and hides it again.
        scanner.AnimationCompleteEnd();
        Assert.True(scanner.Loading.gameObject.activeSelf);
        Engine.Run(2.05f);
        Assert.Equal(1, next);
        Assert.False(scanner.Loading.gameObject.activeSelf);
        // XRAYDone adds a second Next_Mission after its own 2.05 s delay.
        scanner.XRAYDone();
        Engine.Run(2.05f);
        Assert.Equal(2, next);
    }

    [Fact]
    public void TriggerZones()
    {
        var player = Obj("Player");
        player.tag = "Player";
        var body = Add<BoxCollider>(player);
        var zone = Obj<PointsScript>("Zone");
        zone.TagsToTrigger = new[] { "Player" };
        Add<BoxCollider>(zone.gameObject);
        var mapItem = Add<bl_MiniMapItem>(zone.gameObject);
        var marker = Obj("Marker", zone.gameObject);
        var stay = Obj<PointsScript>("StayZone");
        stay.TagsToTrigger = new[] { "Player" };
        stay.UseStayTrigger = true;
        int points = 0, exits = 0;
        zone.Point_Invoke.AddListener(() => points++);
        stay.Point_Invoke.AddListener(() => points += 10);
        stay.Exit_Invoke.AddListener(() => exits++);
        Play();
        Engine.Frame();
        // A collider from an untagged "Visitor" is ignored. Only the "Player"-tagged body disables
        // the zone's collider and hides its minimap icon.
        zone.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>(Obj("Visitor")));
        zone.gameObject.SendMessage("OnTriggerEnter", body);
        Assert.False(zone.GetComponent<BoxCollider>().enabled);
        Assert.False(mapItem.Icon.activeSelf);
        // Point_Invoke fires once within 0.55 s, and the marker child and the zone itself are then
        // inactive.
        Engine.Run(0.55f);
        Assert.Equal(1, points);
        Assert.False(marker.activeSelf);
        Assert.False(zone.gameObject.activeSelf);

        // The stay zone gets 100 stay messages, one exit and then 30 more stays. points ends at
        // 11, which is 1 from the first zone plus a single 10 from the stay zone, so the stay zone
        // scores once over all those messages.
        for (int i = 0; i < 100; i++) stay.gameObject.SendMessage("OnTriggerStay", body);
        stay.gameObject.SendMessage("OnTriggerExit", body);
        Assert.Equal(1, exits);
        for (int i = 0; i < 30; i++) stay.gameObject.SendMessage("OnTriggerStay", body);
        Engine.Run(0.55f);
        Assert.Equal(11, points);
    }

    [Fact]
    public void Doors()
    {
        var door = Obj<TweenRotation>("Door");
        var trigger = Obj<DoorOpenClose>("DoorTrigger", door.gameObject);
        // ValueB is 90, the angle the door reaches on the first entry; the door's own tween is
        // disabled after Play.
        trigger.ValueB = 90;
        trigger.TagsToTrigger = new[] { "Player" };
        var player = Obj("Player");
        player.tag = "Player";
        Play();
        door.enabled = false;
        trigger.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>(player));
        Engine.Run(1.05f);
        Assert.Equal(90f, door.transform.eulerAngles.y, 2);
        // Entering again while the door is open keeps it at 90° for 3.8 s; 5.1 s after that entry
        // it is back at 0°.
        trigger.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<BoxCollider>());
        Engine.Run(3.8f);
        Assert.Equal(90f, door.transform.eulerAngles.y, 2);
        Engine.Run(1.3f);
        Assert.Equal(0f, door.transform.eulerAngles.y, 2);
        // A third entry, from the closed state, leaves the door at 180° after 1.05 s.
        trigger.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<BoxCollider>());
        Engine.Run(1.05f);
        Assert.Equal(180f, door.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void Clocks()
    {
        var clock = Obj<DigitalClock>("Clock");
        clock.timerText = Obj<Text>("Time");
        clock.TimeOfDayText = Obj<Text>("AmPm");
        // The clock runs from 11:59 AM to a final minute of 1 PM, and the timer counts down from
        // 65.
        clock.InitialHour = 11;
        clock.InitialMin = 59;
        clock.InitialTimeOfDay = "AM";
        clock.FinalMin = 1;
        clock.FinalTimeOfDay = "PM";
        var timer = Obj<Timer>("Timer");
        timer.timerText = Obj<Text>("Countdown");
        timer.Level_clockTime = 65;
        int over = 0;
        // The clock adds 10 and the timer adds 1, so over shows which of them fired and how often.
        clock.Time_Over.AddListener(() => over += 10);
        timer.Time_Over.AddListener(() => over++);
        Play();
        Engine.Frame();
        Assert.Equal("AM", clock.TimeOfDayText.text);
        // Time scale is raised to 10 before the runs below. At 6.1 s the clock shows "00:00" PM
        // with neither event fired yet.
        Time.timeScale = 10;
        Engine.Run(6.1f);
        Assert.Equal("00:00", clock.timerText.text);
        Assert.Equal("PM", clock.TimeOfDayText.text);
        Assert.Equal(0, over);
        Engine.Run(6);
        Assert.Equal("00:01", clock.timerText.text);
        Assert.Equal("00:00", timer.timerText.text);
        // At 12.1 s both have fired exactly once (10 + 1), the clock shows "00:01" and the
        // countdown shows "00:00".
        Assert.Equal(11, over);
    }
}
