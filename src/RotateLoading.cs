/*
 * Spins its object about the z axis by speed/75 degrees each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RotateLoading : MonoBehaviour {

    public float speed;
    
    void Update()
    {
      
       transform.Rotate(0, 0, speed/75); 
        
    }
}
