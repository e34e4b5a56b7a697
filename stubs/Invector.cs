// Stand-in for the Invector character controller package: the controllers keep the two values the
// scripts set on them. No movement is simulated.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public bool LockMovement;
        public float timeScale = 1;
    }

    public class vTopDownController : vThirdPersonController { }
}
