/*
 * Handles a drink that is consumed in two stages. The first touch on the "Eat" trigger drinks it
 * and moves its Global count from its own name to "YOUR GLASS". A later touch, at level 2 or
 * above, eats the glass and destroys the object. Hitting a "Floor"-tagged object before the game
 * ends passes the current name to WinFailConditions.YouLose. After each count change,
 * CheckNextLevel decides whether the next level's music starts.
 */
using UnityEngine;

[System.Serializable]
public class Drink : MonoBehaviour {
    public AudioClip drinkSound;
    public AudioClip eatSound;
    public string drinkString= string.Empty;
    public Animation myAnimation;
    private bool drank;
    private WinFailConditions myWinFail;
    private bool hasHitFloor;
    private GameObject myPlayer;
    public ParticleSystem myParticle;
    private float drinkTime;
    
    public virtual void Start() {
        // The drink is counted under its own name at spawn, so the level cannot advance until the
        // drink is consumed.
        Global.Item(drinkString, 1);
        myPlayer = GameObject.FindWithTag("Player");
        myWinFail = ((WinFailConditions)myPlayer.GetComponent(typeof(WinFailConditions)));
    }
    
    public virtual void OnCollisionEnter(Collision other) {
        if(other.collider.gameObject.tag == "Floor" && !hasHitFloor && !myWinFail.gameHasEnded) {
            Debug.Log(this.gameObject.name + " landed on the floor.");
            StartCoroutine(myWinFail.YouLose(drinkString));
        }
    }
    
    public virtual void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag == "Eat") {
            if(!drank) {
                ((Player)myPlayer.GetComponent(typeof(Player))).Eat(drinkSound);
                Debug.Log("You drank " + drinkString);
                drinkTime = Time.time;
                Global.Item(drinkString, -1);
                // After the swap the same object counts as a glass, a level-2 item, so level 2
                // cannot finish while it remains uneaten.
                drinkString = "YOUR GLASS";
                Global.Item(drinkString, 1);
                if(Global.CheckNextLevel()) {
                    ((Music)GameObject.FindWithTag("Music").GetComponent(typeof(Music))).PlayMusic();
                }
                myAnimation.Play("drink");
                myParticle.Stop();
                drank = true;
            }
            else {
                // Because of the 3-second gap after drinking, the same mouth contact cannot also
                // eat the glass at once.
                if((Global.level >= 2) && (Time.time - drinkTime > 3)) {
                    ((Player)myPlayer.GetComponent(typeof(Player))).Eat(eatSound);
                    Debug.Log("You ate " + drinkString);
                    Global.Item(drinkString, -1);
                    if(Global.CheckNextLevel()) {
                        ((Music)GameObject.FindWithTag("Music").GetComponent(typeof(Music))).PlayMusic();
                    }
                    UnityEngine.Object.Destroy(this.gameObject);
                }
            }
        }
    }
}
