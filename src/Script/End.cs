/*
 * Shows the end screen. It writes Global.timeTaken into the text, resets Global, starts the music
 * after 3 seconds and reveals the text and logo after 4. Holding Escape loads the intro scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class End : MonoBehaviour {
    public TextMesh myEndText;
    public Renderer myEndTextRenderer;
    public Renderer myLogo;
    public AudioSource myMusic;
    public AudioSource myEndSound;
    
    public virtual void Awake() {
        myEndText.text = ("YOU FINISHED YOUR MEAL IN " + Global.timeTaken) + " SECONDS.";
        Global.Reset();
        // Invoke looks these methods up by name, so renaming PlayMusic or Appear silently stops
        // the timers.
        Invoke("PlayMusic", 3);
        Invoke("Appear", 4);
    }
    
    public virtual void Update() {
        if(Input.GetButton("Escape")) {
            SceneManager.LoadScene("intro");
        }
    }
    
    public virtual void Appear() {
        myEndTextRenderer.enabled = true;
        myLogo.enabled = true;
    }
    
    public virtual void PlayMusic() {
        myMusic.Play();
    }
}
