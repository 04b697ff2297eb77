/*
 * Stand-in for the Cardboard VR SDK: Cardboard keeps whether VR mode is on, and CardboardHead, while
 * enabled, turns its object to the phone's orientation, which the start sets.
 */
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    public bool VRModeEnabled;
}

public class CardboardHead : MonoBehaviour
{
    // The phone's orientation; the start's "look" command sets it.
    public static Quaternion deviceOrientation = Quaternion.identity;

    void Update()
    {
        transform.localRotation = deviceOrientation;
    }
}
