/*
 * Drives the player's head and the handling of items. Update reads input, aims a ray from the
 * screen centre and picks as target the rigidbody hit, if its kind is allowed at the current
 * Global.level; it also sets the arm and mouth animations and turns the head bones. FixedUpdate
 * cancels gravity on the target and pushes it along the head's axes. Items call Eat, which closes
 * the mouth trigger for half a second.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Player : MonoBehaviour {
    public Animation armLeft;
    public Animation armRight;
    public Transform headYawBone;
    public Transform headPitchBone;
    public AudioClip biteSound;
    public Transform mouth;
    private float mouseX;
    private float mouseY;
    private float moveX;
    private float moveY;
    private float moveZ;
    private bool space;
    private bool fire1;
    private bool fire2;
    private GameObject myRestaurant;
    [HideInInspector]
    public Ray ray;
    [HideInInspector]
    public RaycastHit hit;
    public Rigidbody target;
    public LayerMask itemLayerMask;
    public Rigidbody lastTarget;
    public Collider eatTrigger;
    public TextMesh eatText;
    
    public virtual void Start() {
        myRestaurant = GameObject.FindWithTag("Restaurant");
        Application.targetFrameRate = 60;
    }
    
    public virtual void Update() {
        Cursor.lockState = CursorLockMode.Locked;
        fire1 = Input.GetButton("Fire1");
        fire2 = Input.GetButton("Fire2");
        mouseX = Input.GetAxisRaw("Mouse X");
        mouseY = Input.GetAxisRaw("Mouse Y");
        space = Input.GetButtonDown("Jump");
        moveX = Input.GetAxisRaw("Horizontal");
        moveY = Input.GetAxisRaw("Vertical");
        // Fire1 minus Fire2 gives a depth input of +1, -1, or 0 when both or neither are held.
        moveZ = Convert.ToSingle(fire1) - Convert.ToSingle(fire2);
        ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        // Once ending is set, targeting stops and the rage animations play; target keeps its last
        // value.
        if(!Global.ending) {
            if(Physics.Raycast(ray, out hit, 1000, itemLayerMask) && (hit.collider.attachedRigidbody != null)) {
                armLeft.CrossFade("idle", 0.3f);
                armRight.CrossFade("idle", 0.3f);
                mouth.GetComponent<Animation>().CrossFade("idle", 1);
                target = null;
                // Kinds unlock by level: food and drink at 1, utensils and the menu at 2,
                // furniture at 3. Any other hit leaves target null with the closed-mouth pose.
                if((hit.collider.attachedRigidbody.gameObject.GetComponent(typeof(Food)) != null) && (Global.level >= 1)) target = hit.collider.attachedRigidbody;
                else if((hit.collider.attachedRigidbody.gameObject.GetComponent(typeof(Drink)) != null) && (Global.level >= 1)) target = hit.collider.attachedRigidbody;
                else if((hit.collider.attachedRigidbody.gameObject.GetComponent(typeof(Utensil)) != null) && (Global.level >= 2)) target = hit.collider.attachedRigidbody;
                else if((hit.collider.attachedRigidbody.gameObject.GetComponent(typeof(Furniture)) != null) && (Global.level >= 3)) target = hit.collider.attachedRigidbody;
                else if((hit.collider.attachedRigidbody.gameObject.GetComponent(typeof(GameMenu)) != null) && (Global.level >= 2)) target = hit.collider.attachedRigidbody;
                else {
                    armLeft.CrossFade("idle_hold", 0.3f);
                    armRight.CrossFade("idle_hold", 0.3f);
                    mouth.GetComponent<Animation>().CrossFade("idle_closed", 1);
                }
            }
            else {
                armLeft.CrossFade("idle_hold", 0.3f);
                armRight.CrossFade("idle_hold", 0.3f);
                mouth.GetComponent<Animation>().CrossFade("idle_closed", 1);
                target = null;
            }
        }
        else {
            armLeft.CrossFade("idle_rage", 4);
            armRight.CrossFade("idle_rage", 4);
            mouth.GetComponent<Animation>().CrossFade("idle_rage", 5);
        }
        headPitchBone.Rotate(-mouseY, 0, 0, Space.Self);
        headYawBone.Rotate(0, mouseX, 0, Space.World);
        if(Input.GetButton("Escape")) Global.Escape();
    }
    
    public virtual void FixedUpdate() {
        if(target) {
            if(target != lastTarget) {
                // A new target is taken over only when movement input exceeds a small threshold;
                // its motion is zeroed, and lastTarget makes this happen once per object.
                if(new Vector3(moveX, moveY, moveZ).sqrMagnitude > 0.01f) {
                    target.velocity = Vector3.zero;
                    target.angularVelocity = Vector3.zero;
                    target.isKinematic = false;
                    lastTarget = target;
                }
            }
            // Cancelling gravity on every physics step makes the target hover.
            target.AddForce(-Physics.gravity, ForceMode.Acceleration);
            // Full input on one axis adds 0.05 units/s² of acceleration along that axis of the
            // head's yaw bone.
            target.AddForce((headYawBone.TransformDirection(new Vector3(moveX, moveY, moveZ)) * 0.05f), ForceMode.Acceleration);
        }
    }
    
    public virtual void Eat(AudioClip myClip) {
        this.GetComponent<AudioSource>().PlayOneShot(myClip);
        this.GetComponent<AudioSource>().PlayOneShot(biteSound);
        mouth.GetComponent<Animation>().Play("bite");
        // Turning off eatTrigger blocks further bites until OpenMouth, called by name through
        // Invoke, turns it back on 0.5 seconds later.
        eatTrigger.enabled = false;
        Invoke("OpenMouth", 0.5f);
    }
    
    public virtual void OpenMouth() {
        mouth.GetComponent<Animation>().CrossFade("idle", 3);
        eatTrigger.enabled = true;
    }
}
