/*
 * Plays one clip at a time from a single object that survives scene loads, where later copies
 * destroy themselves; callers set soundToPlay first and then call playSound.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    private static SoundManager instance = null;
    public AudioClip soundToPlay;
    void Awake() {
        if (instance) {
            DestroyImmediate(gameObject);
        }
        else {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    void Start() {
        DontDestroyOnLoad(gameObject);

    }

    // Update is called once per frame
    void Update() {
        
    }
    void OnDestroy() {
        if (instance == this) {
            instance = null;
        }
    }

    public void playSound() {

        // Replaces whatever clip is on the source, so a sound that is still playing is cut off.
        GetComponent<AudioSource>().clip = soundToPlay;
        GetComponent<AudioSource>().Play();
    }
}
