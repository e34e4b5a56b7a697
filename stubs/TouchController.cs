// Stand-in for the on-screen joystick package: GetAxis returns the stick's value for an axis, which the
// host's input sets.
using System.Collections.Generic;
using UnityEngine;

public class TouchController : MonoBehaviour
{
    readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    /// <summary>The host's input: where the player holds the stick.</summary>
    public void SetAxis(string axisName, float value) => axes[axisName] = value;

    public float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
}
