/*
 * Lowers this object's material alpha by one unit per second from its starting value. Once alpha
 * reaches zero, it hides the renderer and disables itself so Update stops, e.g. alpha 1 is gone
 * after about one second.
 */
using UnityEngine;

[System.Serializable]
public class Fade : MonoBehaviour {
    public virtual void Awake() {
        this.GetComponent<Renderer>().enabled = true;
    }
    
    public virtual void Update() {
        var a = this.GetComponent<Renderer>().material.color.a - Time.deltaTime;
        var newColor = this.GetComponent<Renderer>().material.color;
        newColor.a = a;
        this.GetComponent<Renderer>().material.color = newColor;
        if(this.GetComponent<Renderer>().material.color.a <= 0) {
            this.GetComponent<Renderer>().enabled = false;
            this.enabled = false;
        }
    }
}
