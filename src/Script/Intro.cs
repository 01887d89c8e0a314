/*
 * Runs the splash scene. On desktop it switches to fullscreen at the last listed screen
 * resolution. After two seconds of play time it fades its material's alpha by one unit per second.
 * A positive sceneTime schedules loading nextSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class Intro : MonoBehaviour {
    public float sceneTime;
    public string nextSceneName;
    
    public virtual void LoadScene() {
        SceneManager.LoadScene(nextSceneName);
    }
    
    public virtual void Start() {
        if(!Application.isWebPlayer) {
            // Screen.resolutions is ordered from lowest to highest, so the last entry is the
            // largest.
            var r = Screen.resolutions[Screen.resolutions.Length - 1];
            Screen.SetResolution(r.width, r.height, true);
        }
    }
    
    public virtual void Update() {
        if(sceneTime > 0) Invoke("LoadScene", sceneTime);
        if(Time.time > 2) {
            var a = this.GetComponent<Renderer>().material.color.a - Time.deltaTime;
            var newColor = this.GetComponent<Renderer>().material.color;
            newColor.a = a;
            this.GetComponent<Renderer>().material.color = newColor;
        }
    }
}
