/*
 * Shakes camTransform each frame while shakeDuration is positive. It offsets the local position
 * randomly within a sphere of radius shakeAmount, and counts shakeDuration down by deltaTime times
 * decreaseFactor. When the time runs out, the position returns to the one recorded in OnEnable and
 * the component disables itself. Setting shakeDuration and enabling the component starts a new
 * shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
    public Transform camTransform;
    // How long the object should shake for.
    public float shakeDuration;
    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
            gameObject.GetComponent<CameraShake>().enabled = false;
        }
    }
}
