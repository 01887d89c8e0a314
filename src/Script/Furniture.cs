/*
 * Registers a furniture item in Global and lets it be eaten only once Global.level reaches 3.
 * Eating it lowers its count. If that finishes the level, the next song starts at full volume
 * before the object is destroyed. The name must match a string in Global.Item or it is never
 * counted.
 */
using UnityEngine;

[System.Serializable]
public class Furniture : MonoBehaviour {
    public AudioClip eatSound;
    public string furnitureString= string.Empty;
    private WinFailConditions myWinFail;
    private GameObject myPlayer;
    
    public virtual void Start() {
        Global.Item(furnitureString, 1);
        myPlayer = GameObject.FindWithTag("Player");
        myWinFail = ((WinFailConditions)GameObject.FindWithTag("Player").GetComponent(typeof(WinFailConditions)));
    }
    
    public virtual void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag == "Eat" && Global.level >= 3) {
            ((Player)myPlayer.GetComponent(typeof(Player))).Eat(eatSound);
            Debug.Log("You ate " + furnitureString);
            Global.Item(furnitureString, -1);
            if(Global.CheckNextLevel()) {
                ((Music)GameObject.FindWithTag("Music").GetComponent(typeof(Music))).PlayMusic();
                // The volume is set after PlayMusic, so the new track plays at full volume.
                GameObject.FindWithTag("Music").GetComponent<AudioSource>().volume = 1;
            }
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
