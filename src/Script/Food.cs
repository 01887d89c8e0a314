/*
 * Handles a food item. It is counted in Global on Start. When it touches the "Eat" trigger, Player
 * plays the eat sound, the count drops, CheckNextLevel may start new music, and the object is
 * destroyed. A collision with a "Floor"-tagged object before the game ends passes the food name to
 * WinFailConditions.YouLose. Eating here has no level check of its own.
 */
using UnityEngine;

[System.Serializable]
public class Food : MonoBehaviour {
    public AudioClip eatSound;
    public string foodString= string.Empty;
    private bool hasHitFloor;
    private WinFailConditions myWinFail;
    private GameObject myPlayer;
    
    public virtual void Start() {
        Global.Item(foodString, 1);
        myPlayer = GameObject.FindWithTag("Player");
        myWinFail = ((WinFailConditions)myPlayer.GetComponent(typeof(WinFailConditions)));
    }
    
    public virtual void OnCollisionEnter(Collision other) {
        if(other.collider.gameObject.tag == "Floor" && !hasHitFloor && !myWinFail.gameHasEnded) {
            Debug.Log(this.gameObject.name + " landed on the floor.");
            StartCoroutine(myWinFail.YouLose(foodString));
        }
    }
    
    public virtual void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag == "Eat") {
            ((Player)myPlayer.GetComponent(typeof(Player))).Eat(eatSound);
            Debug.Log("You ate " + foodString);
            Global.Item(foodString, -1);
            if(Global.CheckNextLevel()) {
                ((Music)GameObject.FindWithTag("Music").GetComponent(typeof(Music))).PlayMusic();
            }
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
