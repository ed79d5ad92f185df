/*
 * Pins the object's rotation to its Awake value, reapplied every LateUpdate.
 */
using UnityEngine;

public class rotation : MonoBehaviour 
{
    private Quaternion rotations;

    private void Awake() 
    {
        rotations = transform.rotation;
    }

    private void LateUpdate() 
    {
        transform.rotation = rotations;
    }
}
