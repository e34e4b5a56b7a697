/*
 * Turns this object each frame to face a target on the horizontal plane only, because the aim
 * point uses this object's own height.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public GameObject target;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            Vector3 targetpos = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z);
            transform.LookAt(targetpos);
        }
    }

    public void ChangeLookAt(GameObject other)
    {
        target = other;
    }
}
