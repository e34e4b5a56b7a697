/*
 * Fills BombPlantBar by 0.005 each frame while the bomb button is held, or on a frame where B is
 * pressed. BombPress and BombNotPress also set the Character animator's "Bomb" flag. The first
 * time the bar reads exactly 1, the animation flag is cleared, Bomb_Trigger fires and the bar is
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BombBar : MonoBehaviour {
    [SerializeField]
    public TriggerEvent Bomb_Trigger = null;
    
    bool PlantBomb;
    public Image BombPlantBar;
    public GameObject Character;
    bool BombPlanted = true;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
        if (PlantBomb ||  Input.GetKeyDown(KeyCode.B))
        {
            


            BombPlantBar.fillAmount = BombPlantBar.fillAmount + 0.005f;
			// fillAmount is clamped at 1, so repeated adds reach exactly 1. BombPlanted stops the
			// trigger from firing again.
			if(BombPlantBar.fillAmount == 1f && BombPlanted)
			{
				BombPlanted = false;
				Character.GetComponent<Animator>().SetBool("Bomb", false);
				Bomb_Trigger.Invoke();
				
				BombPlantBar.gameObject.SetActive(false);
			}
        }

    }
	public void BombPress()
	{
		PlantBomb = true;
		Character.GetComponent<Animator>().SetBool("Bomb", true);
	}
	public void BombNotPress()
	{
		PlantBomb = false;
		Character.GetComponent<Animator>().SetBool("Bomb", false);
	}
        [System.Serializable]
    public class TriggerEvent : UnityEvent
    {

    }
}
