// A stand-in for the Unity engine, written for this project: camera, rendering, text, light, animation and sound
// as plain state. Nothing is drawn or heard; the host reads this state to show what a player would see.
using System;
using System.Linq;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView = 60;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 position) {
            var t = (float)Math.Tan(fieldOfView * Math.PI / 360);
            var d = new Vector3((2 * position.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Material {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Material material = new Material();
    }

    public enum FontStyle { Normal, Bold }

    public class TextMesh : Component {
        public string text = "";
        public float characterSize = 1;
        public FontStyle fontStyle;
    }

    public enum LightShadows { None, Soft }

    public class Light : Behaviour {
        public LightShadows shadows;
    }

    public class Animation : Behaviour {
        string playing;

        public void Play(string animation) { playing = animation; }
        public void CrossFade(string animation, float fadeLength) { playing = animation; }
        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        // A one-shot plays over the clip and leaves no state behind.
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; } = true;

        public void Stop() { isPlaying = false; }
    }
}
