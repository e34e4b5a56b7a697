/*
 * Stores booleans in PlayerPrefs as 1 or 0, logging each key accessed.
 */
using UnityEngine;

public class PlayerPrefsX : MonoBehaviour
{
    //true:点过分享按钮false:未点分享按钮
    public static void SetBool(string name, bool booleanValue)
    {
        Debug.Log("!$! PlayerPrefsX SetBool ============== " + name);
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }
    public static bool GetBool(string name)
    {
        Debug.Log("!$! PlayerPrefsX GetBool ============== " + name);
        // A missing key reads as 0 and returns false; any stored value other than 1 also reads as
        // false.
        return PlayerPrefs.GetInt(name) == 1;
    }

    public static bool GetBool(string name, bool defaultValue)
    {
        Debug.Log("!$! PlayerPrefsX GetBool ============== " + name);
        return PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
    }
}
