/*
 * Keeps one object alive across scene loads that seeds default save data on first launch and
 * changes the stored cash with a sound cue. Awake keeps the first instance and destroys any later
 * copy. Start writes the defaults once. addBucks and removeBucks play a clip through the scene's
 * SoundManager, then read, adjust and save the CurrentCash key in PlayerPrefs.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake and cleared only by that same object's OnDestroy, so a copy loaded
    /// with a later scene finds it set and removes itself.
    /// </summary>
    private static GlobalGameObject instance = null;

    public AudioClip clickSound;
    public AudioClip bucksSpentAudio;
    public AudioClip bucksAddedAudio;

	void Awake() {
		if (instance) {
            DestroyImmediate(gameObject);
        }
        else {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
	}

	void Start () {
        // The marker key makes this block run once per device: after the first Save it exists, so
        // later launches skip the block and leave the stored values as they are.
        if (!PlayerPrefs.HasKey("settingsDone123442")) {
            PlayerPrefs.SetInt("settingsDone123442", 2000);
            PlayerPrefs.SetInt("level1Locked", 0);
            PlayerPrefs.SetInt("level2Locked", 1);
            PlayerPrefs.SetInt("level3Locked", 1);
            PlayerPrefs.SetInt("level4Locked", 1);
            PlayerPrefs.SetInt("level5Locked", 1);
            PlayerPrefs.SetInt("level6Locked", 1);
            PlayerPrefs.SetInt("level7Locked", 1);
            PlayerPrefs.SetInt("level8Locked", 1);
            PlayerPrefs.SetInt("level9Locked", 1);
            PlayerPrefs.SetInt("level10Locked", 1);
            PlayerPrefs.SetInt("level11Locked", 1);
            PlayerPrefs.SetInt("level12Locked", 1);
            PlayerPrefs.SetInt("level13Locked", 1);
            PlayerPrefs.SetInt("level14Locked", 1);
            PlayerPrefs.SetInt("level15Locked", 1);
            PlayerPrefs.SetInt("level1Time", 100);
            PlayerPrefs.SetInt("level2Time", 150);
            PlayerPrefs.SetInt("level3Time", 170);
            PlayerPrefs.SetInt("level4Time", 210);
            PlayerPrefs.SetInt("level5Time", 250);
            PlayerPrefs.SetInt("level6Time", 350);
            PlayerPrefs.SetInt("level7Time", 600);
            PlayerPrefs.SetInt("level8Time", 800);
            PlayerPrefs.SetInt("level9Time", 1000);
            PlayerPrefs.SetInt("level10Time", 1100);
            PlayerPrefs.SetInt("level11Time", 1200);
            PlayerPrefs.SetInt("level12Time", 1300);
            PlayerPrefs.SetInt("level13Time", 1400);
            PlayerPrefs.SetInt("level14Time", 1500);
            PlayerPrefs.SetInt("level15Time", 1500);
            PlayerPrefs.SetInt("killCount", 0);
            PlayerPrefs.Save();
        }
        DontDestroyOnLoad(gameObject);
    }
	
	void OnDestroy() {
		if (instance == this) {
            instance = null;
        }
	}

    public void addBucks(int amount)
    {
        // Needs an active object named SoundManager that has this component; otherwise Find
        // returns null and the call throws before the cash changes.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = bucksAddedAudio;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // playSound has already put the clip on the AudioSource, so resetting soundToPlay leaves
        // this sound playing and only makes clickSound the clip for the next bare playSound call.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;
        // GetInt returns 0 when the key is absent, so a first addBucks(50) stores 50.
        int currentCash = PlayerPrefs.GetInt("CurrentCash");
        currentCash = currentCash + amount;
        PlayerPrefs.SetInt("CurrentCash", currentCash);
        PlayerPrefs.Save();
    }

    public void removeBucks(int amount)
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = bucksSpentAudio;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;
        int currentCash = PlayerPrefs.GetInt("CurrentCash");
        currentCash = currentCash - amount;
        PlayerPrefs.SetInt("CurrentCash", currentCash);
        PlayerPrefs.Save();
    }
}
