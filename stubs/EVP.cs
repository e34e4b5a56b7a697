// Stand-in for Edy's Vehicle Physics (EVP): the input component resets the car upright and switches its
// control mode; the controller and camera keep their transforms. No vehicle is simulated.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        public bool continuousForwardAndReverse = true;

        public void ResetVehcileManual()
        {
            transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
            Rigidbody body = GetComponent<Rigidbody>();
            if (body) body.velocity = Vector3.zero;
        }

        public void SwitchControls() => continuousForwardAndReverse = !continuousForwardAndReverse;
    }

    public class VehicleController : MonoBehaviour
    {
        public Transform centerOfMass;
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
    }
}
