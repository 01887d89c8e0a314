/*
 * Serves as both the start menu and an edible level-2 item. Awake collects the child TextMesh
 * buttons. Update highlights the button hit by Player's centre ray and, on a mouse release, runs
 * Menu, which reads the button text to start, quit or toggle shadows. StartGame drops the menu
 * into physics with a random push, raises Global.level and records the start time.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class GameMenu : MonoBehaviour {
    public Player playerScript;
    public WinFailConditions winFailScript;
    private Array buttons = new Array();
    public Light keyLight;
    private int randomDir;
    [HideInInspector]
    public bool started = false;
    public AudioClip eatSound;
    public string menuString= string.Empty;
    private WinFailConditions myWinFail;
    private GameObject myPlayer;
    
    public virtual void Awake() {
        buttons = ((Array)this.gameObject.GetComponentsInChildren(typeof(TextMesh)));
    }
    
    public virtual void Update() {
        TextMesh myButton;
        var enumerator = UnityRuntimeServices.GetEnumerator(buttons);
        while (enumerator.MoveNext()) {
            object button = enumerator.Current;
            if(!(button is TextMesh)) button = Boo.Lang.Runtime.RuntimeServices.Coerce(button, typeof(TextMesh));
            myButton = ((TextMesh)button);
            // Casts Player's current centre ray against this button's collider only, up to 20
            // units; the result overwrites Player's shared hit field.
            if(((Collider)myButton.GetComponent(typeof(Collider))).Raycast(playerScript.ray, out playerScript.hit, 20)) {
                myButton.characterSize = 0.012f;
                UnityRuntimeServices.Update(enumerator, myButton);
                myButton.fontStyle = FontStyle.Bold;
                UnityRuntimeServices.Update(enumerator, myButton);
                if(Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1)) {
                    // A release can start a Menu coroutine on several frames, so StartGame guards
                    // against repeats with the started flag.
                    StartCoroutine(Menu(myButton));
                    UnityRuntimeServices.Update(enumerator, myButton);
                }
            }
            else {
                myButton.characterSize = 0.01f;
                UnityRuntimeServices.Update(enumerator, myButton);
                myButton.fontStyle = FontStyle.Normal;
                UnityRuntimeServices.Update(enumerator, myButton);
            }
        }
    }
    
    public virtual IEnumerator StartGame() {
        if(!started) {
            started = true;
            yield return new WaitForSeconds(0.3f);
            this.GetComponent<Rigidbody>().useGravity = true;
            this.GetComponent<Rigidbody>().isKinematic = false;
            // randomDir is +1 or -1 and mirrors both the push and the spin, e.g. -1 gives force
            // (2,3,0) and torque (0,4,0).
            if(UnityEngine.Random.value > 0.5f) randomDir = 1; else randomDir = -1;
            this.GetComponent<Rigidbody>().AddForce(new Vector3(-2 * randomDir, 3, 0), ForceMode.Impulse);
            this.GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(0, -4 * randomDir, 0), ForceMode.Impulse);
            // Level goes from 0 to 1 here, which lets Player target food and drink.
            Global.level++;
            winFailScript.startTime = Time.time;
            // Clearing the button list stops Update from highlighting or clicking once play
            // begins.
            buttons.Clear();
        }
    }
    
    public virtual IEnumerator Menu(TextMesh myButton) {
        yield return new WaitForSeconds(0.2f);
        // The button text is its identity, so the shadow toggle rewrites the text to change what
        // the next click does.
        if(myButton.text == "START") StartCoroutine(StartGame());
        else if(myButton.text == "QUIT") Global.Escape();
        else if(myButton.text == "Shadows - Enabled") {
            keyLight.shadows = LightShadows.None;
            myButton.text = "Shadows - Disabled";
        }
        else if(myButton.text == "Shadows - Disabled") {
            keyLight.shadows = LightShadows.Soft;
            myButton.text = "Shadows - Enabled";
        }
        else {
            Debug.Log("No selection.");
        }
    }
    
    public virtual void Start() {
        Global.Item(menuString, 1);
        myPlayer = GameObject.FindWithTag("Player");
        myWinFail = ((WinFailConditions)GameObject.FindWithTag("Player").GetComponent(typeof(WinFailConditions)));
    }
    
    public virtual void OnTriggerEnter(Collider other) {
        // Once the game has begun, the menu counts as an item under menuString.
        if(other.gameObject.tag == "Eat" && Global.level >= 2) {
            ((Player)myPlayer.GetComponent(typeof(Player))).Eat(eatSound);
            Debug.Log("You ate " + menuString);
            Global.Item(menuString, -1);
            if(Global.CheckNextLevel()) {
                ((Music)GameObject.FindWithTag("Music").GetComponent(typeof(Music))).PlayMusic();
            }
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
