// The start: plays the engine's part, building the objects that the game's scenes hold and
// calling them as the engine would, and prints one line per step.
using System;
using SWS;
using UnityEngine;

class Program {

    /// <summary>
    /// Each section builds objects as a scene would and drives them with SendMessage, which reaches
    /// non-public methods too. AddComponent runs Awake at once, while Start and Update run only
    /// when sent here.
    /// </summary>
    static void Main() {
        // Scene 0: the persistent managers.
        bool saved = PlayerPrefs.HasKey("settingsDone123442");
        GameObject global = new GameObject("GlobalGameObject");
        GlobalGameObject globalGameObject = global.AddComponent<GlobalGameObject>();
        globalGameObject.clickSound = new AudioClip { name = "click" };
        globalGameObject.bucksSpentAudio = new AudioClip { name = "spent" };
        globalGameObject.bucksAddedAudio = new AudioClip { name = "added" };
        GameObject sound = new GameObject("SoundManager");
        AudioSource soundSource = sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>().soundToPlay = globalGameObject.clickSound;
        GameObject music = new GameObject("MusicManager");
        AudioSource musicSource = music.AddComponent<AudioSource>();
        MusicManager musicManager = music.AddComponent<MusicManager>();
        musicManager.songs = new AudioClip[] { new AudioClip { name = "song0" }, new AudioClip { name = "song1" }, new AudioClip { name = "song2" } };
        // Each object gets Start then Update before the next one, so the global object's Start
        // runs first.
        foreach (GameObject go in new GameObject[] { global, sound, music }) {
            go.SendMessage("Start");
            go.SendMessage("Update");
        }
        // GetInt gives 0 for a key never set.
        Console.WriteLine("settings (saved before: " + saved + "): level1Locked " + PlayerPrefs.GetInt("level1Locked") + ", level2Locked " + PlayerPrefs.GetInt("level2Locked")
            + ", level15Time " + PlayerPrefs.GetInt("level15Time") + ", killCount " + PlayerPrefs.GetInt("killCount"));

        // Loading screen, with the game paused; the next scene brings its own copies of the managers.
        GameObject loading = new GameObject("Loading");
        loading.AddComponent<Loading>();
        // Set to 0 first, so the printed scale shows whether Loading's Update put it back; the
        // tests expect level 2 and scale 1.
        Time.timeScale = 0;
        loading.SendMessage("Update");
        Console.WriteLine("loading: level " + Application.loadedLevel + ", time scale " + Time.timeScale);
        GameObject global2 = new GameObject("GlobalGameObject");
        global2.AddComponent<GlobalGameObject>();
        GameObject sound2 = new GameObject("SoundManager");
        sound2.AddComponent<AudioSource>();
        sound2.AddComponent<SoundManager>();
        GameObject music2 = new GameObject("MusicManager");
        music2.AddComponent<AudioSource>();
        music2.AddComponent<MusicManager>();
        // An Object converts to false once destroyed, so these print true only if all originals
        // survive and all copies are gone.
        Console.WriteLine("new scene: first managers remain " + (global && sound && music) + ", copies gone " + !(global2 || sound2 || music2));

        // Money, as the shop's buttons call it.
        globalGameObject.addBucks(50);
        // CurrentCash starts from any value already in PlayerPrefs, 0 if absent.
        Console.WriteLine("addBucks(50): CurrentCash " + PlayerPrefs.GetInt("CurrentCash") + ", played " + soundSource.clip.name);
        globalGameObject.removeBucks(20);
        Console.WriteLine("removeBucks(20): CurrentCash " + PlayerPrefs.GetInt("CurrentCash") + ", played " + soundSource.clip.name);

        // Music.
        do {
            // Ends at the first call leaving currentSong at 0; from song 1 the calls play song2,
            // then song0.
            musicManager.changeMusic();
            Console.WriteLine("changeMusic: " + musicSource.clip.name + ", playing " + musicSource.isPlaying);
        } while (musicManager.currentSong != 0);
        musicManager.pauseMusic();
        // The playing state is read after an Update, as in the tests.
        music.SendMessage("Update");
        Console.WriteLine("pauseMusic: " + musicSource.clip.name + ", playing " + musicSource.isPlaying);
        musicManager.resumeMusic();
        music.SendMessage("Update");
        Console.WriteLine("resumeMusic: " + musicSource.clip.name + ", playing " + musicSource.isPlaying);

        // Roll lock.
        GameObject rolled = new GameObject("Rolled");
        rolled.transform.localEulerAngles = new Vector3(10, 20, 30);
        rolled.AddComponent<ResetRotation>();
        rolled.SendMessage("Update");
        Vector3 angles = rolled.transform.localEulerAngles;
        Console.WriteLine("ResetRotation: " + angles.x + ", " + angles.y + ", " + angles.z);

        // Speed zone: each animal is a parent with its path and animation, and a tagged child with the collider.
        GameObject zone = new GameObject("SpeedZone");
        zone.AddComponent<TriggerLogic>();
        foreach (string tag in new string[] { "Zebra", "FoxRun" }) {
            // The tagged child holds the collider; the zone finds the parent's components through
            // it.
            GameObject animal = new GameObject(tag);
            splineMove move = animal.AddComponent<splineMove>();
            Animation animation = animal.AddComponent<Animation>();
            GameObject body = new GameObject(tag + "Body");
            body.tag = tag;
            body.transform.parent = animal.transform;
            Collider collider = body.AddComponent<Collider>();
            foreach (string message in new string[] { "OnTriggerEnter", "OnTriggerExit" }) {
                // Zebra leaves before FoxRun enters, so the zone, which holds one animal at a
                // time, accepts the fox.
                zone.SendMessage(message, collider);
                // Array.Find returns the first name the Animation reports as current, or null if
                // none matches.
                Console.WriteLine(tag + " " + message + ": speed " + move.speed + ", animation " + Array.Find(new string[] { "walk", "run", "galop" }, animation.IsPlaying)
                    + ", moveStarted " + move.moveStarted);
            }
        }
    }
}
