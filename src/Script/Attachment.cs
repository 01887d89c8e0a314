/*
 * Keeps a FixedJoint on this object that latches onto the rigidbody of any object with a Food
 * component entering its trigger, and rebuilds the joint after it breaks. Start creates the joint,
 * OnTriggerEnter connects it, and OnJointBreak waits 0.2 seconds before calling CreateJoint.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Attachment : MonoBehaviour {
    private FixedJoint myFixedJoint;
    public float breakForce;
    
    public virtual void Start() {
        CreateJoint();
    }
    
    public virtual void OnTriggerEnter(Collider other) {
        if(other.attachedRigidbody != null && myFixedJoint && other.attachedRigidbody.gameObject.GetComponent("Food") != null) {
            myFixedJoint.connectedBody = other.attachedRigidbody;
        }
    }
    
    public virtual IEnumerator OnJointBreak(float breakForce) {
        yield return new WaitForSeconds(0.2f);
        CreateJoint();
    }
    
    public virtual void CreateJoint() {
        // A FixedJoint is added only when none is present, so nothing is created while the broken
        // joint still exists; both break limits come from breakForce.
        if (this.gameObject.GetComponent(typeof(FixedJoint)) == null) {
            this.gameObject.AddComponent(typeof(FixedJoint));
            myFixedJoint = ((FixedJoint)this.gameObject.GetComponent(typeof(FixedJoint)));
            myFixedJoint.breakForce = breakForce;
            myFixedJoint.breakTorque = breakForce;
        }
    }
}
