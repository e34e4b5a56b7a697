/*
 * Moves and spins an object each frame while time runs at normal speed. Translation is in local
 * space, with the z part scaled by direction. Direction flips on each PillarLimit trigger, so the
 * object shuttles back and forth. Rotation uses the set degrees per second, or a joystick axis on
 * the axis chosen by Rotated.
 */
using UnityEngine;

public class MoveMe : MonoBehaviour
{
    public enum WhichRotate
    {
        rotateY,
        rotateX,
        rotateZ
    }

    public bool translate,rotate;
    public Vector3 translation, rotation;
    public float direction = 1,speed = 180;
    public TouchController horsejoystick;
    public WhichRotate Rotated;

    void Start()
    {

    }

    void Update()
    {
        // The check is for exactly 1, so any slowed or paused timeScale stops movement entirely.
        if (translate && Time.timeScale == 1)
        {
            transform.Translate(translation.x * Time.deltaTime, translation.y * Time.deltaTime, translation.z * direction * Time.deltaTime);
        }

        if (rotate)
        {
            if (horsejoystick != null)
            {
                if (Rotated == WhichRotate.rotateY)
                {
                    // Joystick input fully replaces the set rotation. With speed 180, an axis
                    // value of 1 gives 180 degrees per second.
                    rotation.y = horsejoystick.GetAxis("Vertical") * speed;
                }
                if (Rotated == WhichRotate.rotateX)
                {
                    rotation.x = horsejoystick.GetAxis("Vertical") * speed;
                }
                if (Rotated == WhichRotate.rotateZ)
                {
                    rotation.z = horsejoystick.GetAxis("Vertical") * speed;
                }
            }


            if (Time.timeScale == 1)
            {
                transform.Rotate(rotation.x * Time.deltaTime , rotation.y * Time.deltaTime , rotation.z * Time.deltaTime);
            }
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("PillarLimit"))
        {
            // For example, with translation.z at 2 and direction 1 the object moves +2 units per
            // second; after a hit it moves -2.
            direction = -direction;
        }
    }
}
