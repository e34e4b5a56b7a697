/*
 * Opens a fixed privacy page in the browser when the button handler is called.
 */
using UnityEngine;

public class PolicyBtnScript : MonoBehaviour
{

    public void BtnClicked()
    {
        Application.OpenURL("http://www.studio.example/privacy.html");
    }
}
