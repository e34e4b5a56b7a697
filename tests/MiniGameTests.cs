/*
 * Exercises the mini-game scripts (a typed conversation, an on-screen bank keyboard,
 * blood-pressure and defibrillator bars, bomb planting, colouring and drag-and-drop) by building
 * each scene from bare objects with the Scenes helpers. Each test wires the component fields by
 * hand, calls Play to start the scene, then advances time with Engine.Frame or Engine.Run and
 * asserts on UI state and on the listeners hooked to each completion event. The Field,
 * BuildBankForm, Type, Pump and BuildDragAndDrop helpers share scene layouts between tests. They
 * must be called before the assertions that depend on the children they create.
 */
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class MiniGameTests : GameTest
{
    [Fact]
    public void Conversation()
    {
        var text = Obj<Text>("Convo");
        var writer = Add<WriteMyText>(text.gameObject);
        // StartInStarting is switched off here, and the conversation object then drives the
        // writer.
        writer.StartInStarting = false;
        var next = Obj<Button>("Next");
        writer.BTNs = new[] { next };
        writer.Skip = Obj<Button>("Skip");
        var convo = Obj<AllConversations>("Conversation");
        convo.Conversation = new[] { "Lucy: Wake up cherry.", "Hello there, friend" };
        convo.Convo = text;
        convo.NextBtn = next;
        convo.Loading = Obj<EasyTween>("Loading", null, false);
        bool finished = false;
        convo.Finish_Convo.AddListener(() => finished = true);
        Play();
        Engine.Frame();
        // After one frame only the first character of the shown line has been written, and Next
        // stays locked while writing is in progress. The shown text is not the raw array entry, so
        // the expectations hold the exact displayed strings.
        Assert.Equal("露", text.text);
        Assert.False(next.interactable);
        Engine.Run(0.5f);
        Assert.Equal("露西:醒醒，樱桃。", text.text);
        Assert.True(next.interactable);
        Assert.False(writer.Skip.gameObject.activeSelf);

        // next() followed by ChangeValue moves to the second entry; Skip is then made
        // non-interactable while it writes.
        convo.next();
        writer.ChangeValue();
        Assert.False(writer.Skip.interactable);
        Engine.Run(0.4f);
        Assert.Equal("Hello there, friend", text.text);

        // Calling next() on the last entry ends the conversation: Next is hidden and the Loading
        // tween shown, and the finish event fires only after about two seconds.
        convo.next();
        Assert.False(next.gameObject.activeSelf);
        Assert.True(convo.Loading.gameObject.activeSelf);
        Engine.Run(2.1f);
        Assert.True(finished);
        Assert.False(convo.Loading.gameObject.activeSelf);
    }

    /// <summary>
    /// Builds a box whose first child is the inactive hint, holding the text with a TextField whose
    /// answer is given and whose limit is two characters. The cursor image is the text's first
    /// child, and other tests read both hint and cursor by child index, so this order must be kept.
    /// </summary>
    static Text Field(string name, string answer, GameObject form)
    {
        var box = Obj<Image>(name + "Box", form);
        Obj(name + "Hint", box.gameObject, false);
        var text = Obj<Text>(name, box.gameObject);
        var field = Add<TextField>(text.gameObject);
        field.TextFieldInfo = answer;
        field.TextLimit = 2;
        Obj<Image>(name + "Cursor", text.gameObject);
        return text;
    }

    /// <summary>
    /// Every key button gets a child Label text, and the keyboard reads keys by their button names.
    /// Amount starts as the active field, and the EventSystem is set first because Type selects
    /// keys through it.
    /// </summary>
    static Keyboard BuildBankForm(string accountNumber)
    {
        EventSystem.current = Obj<EventSystem>("EventSystem");
        var form = Obj("Form", Obj("BankPanel"));
        var keyboard = Obj<Keyboard>("Keys", form);
        foreach (var key in new[] { "1", "2", "3", "Space", "<" }) Obj<Text>("Label", Obj<Button>(key, keyboard.gameObject).gameObject);
        keyboard.Amount = keyboard.ActiveTextField = Field("Amount", "12", form);
        keyboard.CustomerName = Field("CustomerName", "1", form);
        keyboard.AccountNumber = Field("AccountNumber", accountNumber, form);
        keyboard.Loading = Obj<EasyTween>("Loading", null, false);
        Play();
        return keyboard;
    }

    /// <summary>
    /// Selects the named key in the current EventSystem and then calls Input, so the keyboard reads
    /// the pressed key from the selected object; the selection must come before Input.
    /// </summary>
    static void Type(Keyboard keyboard, params string[] keys)
    {
        foreach (var key in keys)
        {
            EventSystem.current.SetSelectedGameObject(keyboard.transform.Find(key).gameObject);
            keyboard.Input();
        }
    }

    [Fact]
    public void BankForm()
    {
        var keyboard = BuildBankForm("");
        bool done = false;
        keyboard.Done_Invoke.AddListener(() => done = true);
        Assert.Equal("Space", keyboard.transform.Find("Space").GetChild(0).GetComponent<Text>().text);
        Type(keyboard, "1", "2", "3");
        // The active field shows a trailing "|" cursor mark; the third digit is dropped because
        // the limit is two, so "1","2","3" gives "12|".
        Assert.Equal("12|", keyboard.Amount.text);
        // "<" removes the last character, turning "12|" into "1|".
        Type(keyboard, "<");
        Assert.Equal("1|", keyboard.Amount.text);
        Type(keyboard, "2");

        // Switching fields strips the cursor mark from the old field and enables the new field's
        // cursor image.
        keyboard.CurrentActiveText(keyboard.CustomerName.gameObject);
        Assert.Equal("12", keyboard.Amount.text);
        Assert.True(keyboard.CustomerName.transform.GetChild(0).GetComponent<Image>().enabled);
        // The Space key's label reads "Space" but it inserts a blank, giving "1 |".
        Type(keyboard, "1", "Space");
        Assert.Equal("1 |", keyboard.CustomerName.text);
        Type(keyboard, "<");
        Engine.Run(0.55f);
        Assert.Equal("1 ", keyboard.CustomerName.text);

        keyboard.CurrentActiveText(keyboard.AccountNumber.gameObject);
        Type(keyboard, "<");
        Assert.Equal(" ", keyboard.AccountNumber.text);
        // With every field matching its answer, CheckSolution disables every key and shows
        // Loading; about two seconds later Done_Invoke fires, Loading hides and the BankPanel
        // object is gone.
        keyboard.CheckSolution();
        Assert.All(keyboard.GetComponentsInChildren<Button>(), key => Assert.False(key.interactable));
        Assert.True(keyboard.Loading.gameObject.activeSelf);
        Engine.Run(2.1f);
        Assert.True(done);
        Assert.False(keyboard.Loading.gameObject.activeSelf);
        Assert.False(GameObject.Find("BankPanel"));
    }

    [Fact]
    public void BankFormWrongFieldsClearedAndHinted()
    {
        // Only the account number answer differs ("9"), so this checks that a wrong field is
        // handled apart from the right ones.
        var keyboard = BuildBankForm("9");
        Type(keyboard, "1", "2");
        // The correct Amount keeps "12", while the wrong AccountNumber is reset to just the cursor
        // mark, its hint (the box's first child) is shown and it becomes the active field. Keys
        // stay usable, so the next key typed goes into that field.
        keyboard.CheckSolution();
        Assert.Equal("12", keyboard.Amount.text);
        Assert.Equal("|", keyboard.AccountNumber.text);
        Assert.True(keyboard.AccountNumber.transform.parent.GetChild(0).gameObject.activeSelf);
        Assert.False(keyboard.Amount.transform.parent.GetChild(0).gameObject.activeSelf);
        Assert.Same(keyboard.AccountNumber, keyboard.ActiveTextField);
        Assert.True(keyboard.transform.Find("1").GetComponent<Button>().interactable);
        Type(keyboard, "1");
        Assert.Equal("1|", keyboard.AccountNumber.text);
    }

    /// <summary>
    /// Creates a BloodPressure component with its bar filled to the given amount, a pump button and
    /// a hint object, then starts the scene and runs one frame before returning.
    /// </summary>
    static BloodPressure Pump(float fill)
    {
        var pressure = Obj<BloodPressure>("BloodPressure");
        pressure.Bar = Obj<Image>("Bar", pressure.gameObject);
        pressure.Bar.fillAmount = fill;
        pressure.pumpBTN = Obj<Button>("Pump", pressure.gameObject);
        pressure.HintClose = Obj("Hint", pressure.gameObject);
        Play();
        Engine.Frame();
        return pressure;
    }

    [Fact]
    public void BloodPressure()
    {
        var pressure = Pump(0);
        int completed = 0;
        pressure.Mission_Completed.AddListener(() => completed++);
        // Ten pumps from empty: after a frame the pump button is locked and the hint closed.
        for (int i = 0; i < 10; i++) pressure.PumpPressure();
        Engine.Frame();
        Assert.False(pressure.pumpBTN.interactable);
        Assert.False(pressure.HintClose.activeSelf);

        // After three seconds the fill sits in the 0.3 to 0.5 band; inside it the bar drains
        // slowly, about 0.05 over one second, reaching zero within five more seconds. The
        // completion event fires once.
        Engine.Run(3);
        float inBand = pressure.Bar.fillAmount;
        Assert.InRange(inBand, 0.3f, 0.5f);
        Engine.Run(1);
        Assert.Equal(0.05f, inBand - pressure.Bar.fillAmount, 3);
        Engine.Run(5);
        Assert.Equal(0f, pressure.Bar.fillAmount);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void BloodPressureOutsideTheBandDrainsFast()
    {
        var pressure = Pump(0.2f);
        // One pump from 0.2 lands at 0.3, outside the band, where it drains fast: the expected
        // value is 0.3 minus 50 steps of 0.005, which is 0.05 after one second. The button stays
        // usable.
        pressure.PumpPressure();
        Engine.Run(1);
        Assert.Equal(0.3f - 50 * 0.005f, pressure.Bar.fillAmount, 3);
        Assert.True(pressure.pumpBTN.interactable);
    }

    [Fact]
    public void Defibrillator()
    {
        var shocks = Obj<Shocks>("Defibrillator");
        Add<Animation>(shocks.gameObject);
        shocks.Push = Obj<Button>("Push", shocks.gameObject);
        shocks.FillingBar = Obj<Image>("Bar", shocks.gameObject);
        shocks.FillingBar.fillAmount = 0;
        shocks.Patient = Obj<Animator>("Patient").gameObject;
        int completed = 0;
        shocks.MissionComplete.AddListener(() => completed++);
        Play();
        // The bar fills on its own, about half after one second and between 0.6 and 0.9 after 2.5
        // seconds.
        Engine.Run(1);
        Assert.Equal(0.5f, shocks.FillingBar.fillAmount, 1);
        Engine.Run(1.5f);
        Assert.InRange(shocks.FillingBar.fillAmount, 0.6f, 0.9f);

        // Each push locks the button for about a second. MissionComplete stays at zero for the
        // first two pushes and reads one from the third push on, so it fires exactly once.
        for (int push = 0; push < 5; push++)
        {
            shocks.PushEvent();
            Assert.False(shocks.Push.interactable);
            Engine.Run(1.05f);
            Assert.True(shocks.Push.interactable);
            Assert.Equal(push < 2 ? 0 : 1, completed);
        }
        // Seizure sets the patient's "Shocks" animator flag.
        shocks.Seizure();
        Assert.True(shocks.Patient.GetComponent<Animator>().GetBool("Shocks"));
    }

    [Fact]
    public void Bomb()
    {
        var bomb = Obj<BombBar>("Bomb");
        bomb.Character = Obj<Animator>("Character").gameObject;
        bomb.BombPlantBar = Obj<Image>("Bar");
        bomb.BombPlantBar.fillAmount = 0.9f;
        int planted = 0;
        bomb.Bomb_Trigger.AddListener(() => planted++);
        Play();
        // Pressing B for 0.1 s raises the bar from 0.9 to 0.905.
        Engine.PressKey(KeyCode.B);
        Engine.Run(0.1f);
        Assert.Equal(0.905f, bomb.BombPlantBar.fillAmount, 3);
        // BombPress sets the character's "Bomb" flag; half a second later Bomb_Trigger fires once,
        // the bar is hidden and the flag is cleared again.
        bomb.BombPress();
        Assert.True(bomb.Character.GetComponent<Animator>().GetBool("Bomb"));
        Engine.Run(0.5f);
        Assert.Equal(1, planted);
        Assert.False(bomb.BombPlantBar.gameObject.activeSelf);
        Assert.False(bomb.Character.GetComponent<Animator>().GetBool("Bomb"));
    }

    [Fact]
    public void Colouring()
    {
        var gm = Level();
        var area = Obj<ColoringImage>("RedArea");
        area.ColorName = "Red";
        area.CurrentColoringObject = Obj("Palette");
        var brush = Obj<Image>("RedBrush");
        // The brush is red with alpha 0.85 and the area's ColorName is "Red"; both trigger
        // messages each second come from this same brush collider.
        brush.color = new Color(1, 0, 0, 0.85f);
        Add<Collider2D>(brush.gameObject);
        Play();
        Engine.Frame();
        // Three seconds of staying contact (two trigger messages per second) complete the area:
        // the level counts one delivered box and both the area and the palette object are
        // deactivated.
        for (int second = 0; second < 3; second++)
        {
            area.gameObject.SendMessage("OnTriggerStay2D", brush.GetComponent<Collider2D>());
            area.gameObject.SendMessage("OnTriggerStay2D", brush.GetComponent<Collider2D>());
            Engine.Run(1.05f);
        }
        Assert.Equal(1, gm.BoxesDelivered);
        Assert.False(area.gameObject.activeSelf);
        Assert.False(area.CurrentColoringObject.activeSelf);
    }

    /// <summary>
    /// The slot accepts image ID 2, and its receiving image starts fully transparent. The item's ID
    /// comes from the caller, so one layout covers both a matching and a non-matching drop.
    /// </summary>
    static (DropMe slot, DragMe item) BuildDragAndDrop(int itemId)
    {
        var canvas = Obj<Canvas>("Canvas");
        var slot = Obj<DropMe>("Slot", canvas.gameObject);
        slot.requiredImageID = 2;
        slot.receivingImage = Add<Image>(slot.gameObject);
        slot.receivingImage.color = new Color(1, 1, 1, 0);
        slot.containerImage = Obj<Image>("Frame", slot.gameObject);
        var item = Obj<DragMe>("Item", canvas.gameObject);
        item.imageID = itemId;
        Add<Image>(item.gameObject).sprite = new Sprite();
        Play();
        return (slot, item);
    }

    [Fact]
    public void DragAndDrop()
    {
        var gm = Level();
        var (slot, item) = BuildDragAndDrop(2);
        var data = new PointerEventData(null) { pointerDrag = item.gameObject, position = new Vector2(40, 30) };
        // Starting a drag creates an object named "icon" carrying the item's sprite; dragging
        // moves it to the pointer position.
        item.OnBeginDrag(data);
        var icon = GameObject.Find("icon");
        Assert.Same(item.GetComponent<Image>().sprite, icon.GetComponent<Image>().sprite);
        data.position = new Vector2(100, 50);
        item.OnDrag(data);
        Assert.Equal(new Vector3(100, 50, 0), icon.transform.position);
        // Hovering a slot while dragging tints its frame yellow.
        slot.OnPointerEnter(data);
        Assert.Equal(Color.yellow, slot.containerImage.color);

        // A matching drop makes the receiving image opaque, resets the frame to white, hides the
        // item and icon, and counts one delivered box.
        slot.OnDrop(data);
        Assert.Equal(1f, slot.receivingImage.color.a);
        Assert.Equal(Color.white, slot.containerImage.color);
        Assert.False(item.gameObject.activeSelf);
        Assert.False(icon.activeSelf);
        Assert.Equal(1, gm.BoxesDelivered);
        item.OnEndDrag(data);
        Engine.Frame();
        // Unity's bool conversion is false for a destroyed object, so after OnEndDrag and a frame
        // the icon has been destroyed.
        Assert.False(icon);
    }

    [Fact]
    public void DropWithTheWrongIdDoesNothingAndNoFrameIsNeeded()
    {
        var gm = Level();
        var (slot, item) = BuildDragAndDrop(3);
        // With ID 3 against a required 2, the drop changes nothing and the icon stays alive.
        var data = new PointerEventData(null) { pointerDrag = item.gameObject };
        item.OnBeginDrag(data);
        slot.OnDrop(data);
        Assert.Equal(0, gm.BoxesDelivered);
        Assert.True(item.gameObject.activeSelf);
        Assert.True(GameObject.Find("icon"));
        slot.OnPointerExit(data);
        Assert.Equal(Color.white, slot.containerImage.color);
        // The container image is removed and the ID corrected, so the second drop succeeds without
        // a frame tint and counts a box immediately.
        slot.containerImage = null;
        item.imageID = 2;
        slot.OnDrop(data);
        Assert.Equal(1, gm.BoxesDelivered);
    }
}
