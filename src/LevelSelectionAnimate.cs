using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animates the level buttons and unlocks as many as the saved "LevelsUnlocked" count.
/// </summary>
public class LevelSelectionAnimate : MonoBehaviour
{
    public GameObject[] LevelSelectionBtn;
    public GameObject[] LevelCompletion;
    bool LevelUpdate = true;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("sasaLevelSelectionAnimate--Start");
        LevelUpdate = true;
    }

    public void LevelSelectionAnimation()
    {
        foreach (GameObject button in LevelSelectionBtn)
        {
            button.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
    }

    void FixedUpdate()
    {
        if (LevelUpdate)
        {
            
            // With no saved key the first level unlocks. A count larger than LevelCompletion throws
            // out of range.
            int GetLevelsComplete = PlayerPrefs.GetInt("LevelsUnlocked", 1);

            for (int i = 0; i < GetLevelsComplete; i++)
            {
                LevelCompletion[i].GetComponent<Button>().interactable = true;
            }

            // Runs once, on the first physics step only.
            LevelUpdate = false;
        }
    }
}
