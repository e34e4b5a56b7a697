/*
 * Drives an on-screen keyboard that types into one of three Text fields and checks them against
 * stored answers. The active field always ends in one cursor slot, "|" or " ", held in CursorMov.
 * Every edit drops that last character before appending, and CursorBlink swaps it every half
 * second. CheckSolution either locks the keys and closes the panel after a loading tween, or
 * clears each wrong field and restarts typing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Keyboard : MonoBehaviour
{
    public Text ActiveTextField;
    /// <summary>
    /// These are the three answer fields CheckSolution compares. Each needs a TextField component
    /// and a first child with an Image, and its parent's first child is shown on a wrong answer.
    /// </summary>
    public Text Amount, CustomerName, AccountNumber;
    /// <summary>
    /// This is the current cursor slot character, which CursorBlink flips between "|" and " ".
    /// Typed text appends it so the slot matches the blink phase.
    /// </summary>
    public string CursorMov = "|";
    public EasyTween Loading;
    private bool AllowCursorBlink = true;
    private IEnumerator Blink;

    [System.Serializable]
    public class TriggerEvent : UnityEvent { }

    [SerializeField]
    public TriggerEvent Done_Invoke;

    private void OnEnable()
    {
        foreach (Transform child in gameObject.transform)
        {
            if (child.GetComponent<Button>())
            {
                // Key labels come from GameObject names, which Input also reads as the typed
                // character.
                child.transform.GetChild(0).GetComponent<Text>().text = child.gameObject.name;
            }
        }
        ActiveTextField.text = ActiveTextField.text + CursorMov;
        Debug.Log("!$! Keyboard OnEnable text = " + ActiveTextField.text);
        StartCoroutine(Blink = CursorBlink());
    }

    private void Update()
    {
    }

    /// <summary>
    /// Acts on the key selected in the EventSystem. The limit test counts the cursor slot: with
    /// TextLimit 5, "abcd|" (length 5) passes and becomes "abcde|", then length 6 fails, so at most
    /// TextLimit characters fit.
    /// </summary>
    public void Input()
    {
        if (EventSystem.current.currentSelectedGameObject.name == "Space" && ActiveTextField.GetComponent<TextField>().TextLimit >= ActiveTextField.GetComponent<Text>().text.Length)
        {
            string X = ActiveTextField.text.ToString();
            X = X.Substring(0, X.Length - 1);
            ActiveTextField.text = X;

            ActiveTextField.text = ActiveTextField.text + " " + CursorMov;
        }
        else if (EventSystem.current.currentSelectedGameObject.name == "<")
        {
            // Backspace runs only when something precedes the slot. The first Substring removes
            // the slot and the second removes the last typed character, so "ab|" becomes "a|".
            if (ActiveTextField.text.ToString().Length > 1)
            {
                string X = ActiveTextField.text.ToString();
                X = X.Substring(0, X.Length - 1);
                ActiveTextField.text = X;

                string Y = ActiveTextField.text.Substring(0, ActiveTextField.text.ToString().Length - 1);
                ActiveTextField.text = Y + CursorMov;
            }
        }
        else if (ActiveTextField.GetComponent<TextField>().TextLimit >= ActiveTextField.GetComponent<Text>().text.Length)
        {
            string X = ActiveTextField.text.ToString();
            X = X.Substring(0, X.Length - 1);
            ActiveTextField.text = X;
            ActiveTextField.text = ActiveTextField.text + EventSystem.current.currentSelectedGameObject.name + CursorMov;
        }
    }

    public void CheckSolution()
    {
        AllowCursorBlink = false;
        // Stops the running blink loop; a single new one starts once the fields are settled.
        StopCoroutine(Blink);
        if (ActiveTextField.text.Length > 0)
        {
            // Drops the cursor slot, which may currently be a space, so the comparison sees only
            // typed text.
            string LastChr = ActiveTextField.text.Substring((ActiveTextField.text.Length - 1), 1);
            if (LastChr == " " || LastChr == "|")
            {
                string X = ActiveTextField.text.ToString();
                X = X.Substring(0, X.Length - 1);
                ActiveTextField.text = X;
            }
        }
        ActiveTextField = null;
        // All three fields must equal their TextFieldInfo exactly. ActiveTextField is null at this
        // point, so on success the restarted blink finds no field and just keeps rescheduling.
        if (Amount.text.ToString() == Amount.GetComponent<TextField>().TextFieldInfo && CustomerName.text.ToString() == CustomerName.GetComponent<TextField>().TextFieldInfo && AccountNumber.text.ToString() == AccountNumber.GetComponent<TextField>().TextFieldInfo)
        {
            foreach (Transform child in gameObject.transform)
            {
                if (child.GetComponent<Button>())
                {
                    child.gameObject.GetComponent<Button>().interactable = false;
                }
            }
            Loading.OpenCloseObjectAnimation();
            StartCoroutine(EndWait());
        }
        else
        {
            // Each wrong field is cleared and shows its first sibling. The last wrong one in the
            // order Amount, CustomerName, AccountNumber becomes the active field, with its cursor slot.
            if (Amount.text.ToString() != Amount.GetComponent<TextField>().TextFieldInfo)
            {
                Amount.transform.parent.GetChild(0).gameObject.SetActive(true);
                Amount.text = string.Empty;
                ActiveTextField = Amount;
            }
            if (CustomerName.text.ToString() != CustomerName.GetComponent<TextField>().TextFieldInfo)
            {
                CustomerName.transform.parent.GetChild(0).gameObject.SetActive(true);
                CustomerName.text = string.Empty;
                ActiveTextField = CustomerName;
            }
            if (AccountNumber.text.ToString() != AccountNumber.GetComponent<TextField>().TextFieldInfo)
            {
                AccountNumber.transform.parent.GetChild(0).gameObject.SetActive(true);
                AccountNumber.text = string.Empty;
                ActiveTextField = AccountNumber;
            }
            ActiveTextField.text = CursorMov;
        }
        AllowCursorBlink = true;
        StartCoroutine(Blink = CursorBlink());
    }

    /// <summary>
    /// Closes the loading tween opened in CheckSolution after two seconds, then runs the
    /// Done_Invoke listeners before hiding the keyboard's grandparent.
    /// </summary>
    IEnumerator EndWait()
    {
        yield return new WaitForSeconds(2f);
        Loading.OpenCloseObjectAnimation();
        Done_Invoke.Invoke();
        gameObject.transform.parent.parent.gameObject.SetActive(false);
    }

    public void CurrentActiveText(GameObject obj)
    {
        // Removes the cursor slot from the old field and turns off its highlight images before the
        // new field gets them.
        if (ActiveTextField)
        {
            if (ActiveTextField.text.ToString().Length > 0)
            {
                string X = ActiveTextField.text.ToString();
                X = X.Substring(0, X.Length - 1);
                ActiveTextField.text = X;
            }
            ActiveTextField.transform.parent.GetComponent<Image>().enabled = false;
            ActiveTextField.transform.GetChild(0).GetComponent<Image>().enabled = false;
        }

        // All three marker images are turned off, not just the old field's, so only the chosen
        // field shows one.
        Amount.transform.GetChild(0).GetComponent<Image>().enabled = false;
        CustomerName.transform.GetChild(0).GetComponent<Image>().enabled = false;
        AccountNumber.transform.GetChild(0).GetComponent<Image>().enabled = false;

        ActiveTextField = obj.GetComponent<Text>();
        ActiveTextField.transform.parent.GetComponent<Image>().enabled = true;
        ActiveTextField.transform.GetChild(0).GetComponent<Image>().enabled = true;
        ActiveTextField.text = ActiveTextField.text + CursorMov;

        Debug.Log("!$! Keyboard CurrentActiveText ===== " + ActiveTextField.text);
    }

    /// <summary>
    /// Waits half a second, swaps the active field's last character between "|" and " " and sets
    /// CursorMov to match, then starts a fresh copy of itself instead of looping. It skips the swap
    /// when AllowCursorBlink is false, no field is active or the text is empty, but it still
    /// reschedules.
    /// </summary>
    IEnumerator CursorBlink()
    {
        yield return new WaitForSeconds(0.5f);
        if (AllowCursorBlink && ActiveTextField)
        {
            if (CursorMov == " " && ActiveTextField.text.ToString().Length > 0)
            {
                string X = ActiveTextField.text.ToString();
                X = X.Substring(0, X.Length - 1);
                ActiveTextField.text = X + "|";
                CursorMov = "|";
            }
            else if (ActiveTextField.text.ToString().Length > 0)
            {
                CursorMov = " ";

                string X = ActiveTextField.text.ToString();
                X = X.Substring(0, X.Length - 1);
                ActiveTextField.text = X + " ";
            }
        }
        StartCoroutine(Blink = CursorBlink());
    }
}
