/*
 * Swaps the AudioSource clip to the song for the current level and restarts playback. The song
 * index is level minus one, so level 2 plays songs[1].
 */
using UnityEngine;

[System.Serializable]
public class Music : MonoBehaviour {
    public AudioClip[] songs;

    public virtual void PlayMusic() {
        this.GetComponent<AudioSource>().Stop();
        this.GetComponent<AudioSource>().clip = songs[Global.level - 1];
        this.GetComponent<AudioSource>().Play();
    }
    
    public virtual void StopMusic() {
        this.GetComponent<AudioSource>().Stop();
    }
}
