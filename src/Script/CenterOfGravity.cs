/*
 * Overrides the attached Rigidbody's center of mass with the inspector-set local offset on Awake.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class CenterOfGravity : MonoBehaviour {
    public Vector3 centerOfGravity= Vector3.zero;

    public virtual void Awake() {
        this.GetComponent<Rigidbody>().centerOfMass = centerOfGravity;
    }
}
