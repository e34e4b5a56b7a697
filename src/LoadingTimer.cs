using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingTimer : MonoBehaviour
{
    public Slider Bar;
    public Text Timer;

    // Start is called before the first frame update
    void Start()
    {
        Timer.text = 0 + "";
    }

    // Update is called once per frame
    void Update()
    {
        // A slider value of 0.42 shows "42", and the "00" format pads single digits.
        float allamount = Bar.GetComponent<Slider>().value * 100f;
        Timer.text = allamount.ToString("00");
    }
}
