/*
 * Builds objects the way a scene would and drives them through SendMessage, then asserts what the
 * game code leaves in PlayerPrefs, on audio sources, transforms and path followers. Engine state
 * is static and shared, so the constructor empties it before each test. The manager and animal
 * helpers give each test the same object layout the game's scenes use. Each test checks one
 * behaviour: first-run settings, managers that outlive scene loads, the loading screen, money,
 * sound, music, roll reset, and the speed zone.
 */
using SWS;
using UnityEngine;
using Xunit;

// Objects are built as a scene builds them and called through SendMessage. Engine state is
// static: this one class runs its tests one at a time, each from an empty scene.
public class GameTests {

    /// <summary>
    /// xUnit makes a new instance for every test, so this runs before each one. It destroys from a
    /// copy of the scene list, because DestroyImmediate removes objects from that list.
    /// DestroyImmediate ignores DontDestroyOnLoad, so managers kept by an earlier test go too.
    /// </summary>
    public GameTests() {
        foreach (GameObject go in GameObject.scene.ToArray()) {
            Object.DestroyImmediate(go);
        }
        // Clears only the in-memory values; nothing is written to PlayerPrefs.txt.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.loadedLevel = 0;
    }

    /// <summary>
    /// The AudioSource is added before T, so it already exists when AddComponent runs T's Awake.
    /// </summary>
    static T manager<T>(string name) where T : MonoBehaviour, new() {
        GameObject go = new GameObject(name);
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The parent holds the path follower and animation, and the tagged child holds the collider
    /// the zone receives; the zone reaches the parent through GetComponentInParent, which looks at
    /// the child first.
    /// </summary>
    static Collider animal(string tag, out splineMove move, out Animation animation) {
        GameObject parent = new GameObject(tag);
        move = parent.AddComponent<splineMove>();
        animation = parent.AddComponent<Animation>();
        GameObject body = new GameObject(tag + "Body");
        body.tag = tag;
        body.transform.parent = parent.transform;
        return body.AddComponent<Collider>();
    }

    /// <summary>
    /// Settings are expected on the first Start only: level 1 open, levels 2 and 15 locked, times
    /// of 100 and 1500. A later launch must keep the changed level2Locked value rather than rewrite
    /// it.
    /// </summary>
    [Fact]
    public void FirstRunWritesSettingsOnceAndALaterLaunchKeepsThem() {
        GameObject global = new GameObject("GlobalGameObject");
        global.AddComponent<GlobalGameObject>();
        global.SendMessage("Start");
        Assert.Equal(0, PlayerPrefs.GetInt("level1Locked"));
        Assert.Equal(1, PlayerPrefs.GetInt("level2Locked"));
        Assert.Equal(1, PlayerPrefs.GetInt("level15Locked"));
        Assert.Equal(100, PlayerPrefs.GetInt("level1Time"));
        Assert.Equal(1500, PlayerPrefs.GetInt("level15Time"));
        Assert.True(PlayerPrefs.HasKey("killCount"));

        PlayerPrefs.SetInt("level2Locked", 0);
        Object.DestroyImmediate(global);
        GameObject later = new GameObject("GlobalGameObject");
        later.AddComponent<GlobalGameObject>();
        later.SendMessage("Start");
        Assert.Equal(0, PlayerPrefs.GetInt("level2Locked"));
    }

    [Fact]
    public void ManagersSurviveSceneLoadsAndEachReloadedCopyDestroysItself() {
        GlobalGameObject global = manager<GlobalGameObject>("GlobalGameObject");
        SoundManager sound = manager<SoundManager>("SoundManager");
        MusicManager music = manager<MusicManager>("MusicManager");
        // Two loads, to show the originals keep surviving and each fresh copy keeps destroying
        // itself.
        for (int load = 0; load < 2; load++) {
            Application.LoadLevel(2);
            // Copies made after the load are expected to be destroyed, so each gameObject converts
            // to false.
            Assert.False(manager<GlobalGameObject>("GlobalGameObject").gameObject || manager<SoundManager>("SoundManager").gameObject
                || manager<MusicManager>("MusicManager").gameObject);
            Assert.True(global.gameObject && sound.gameObject && music.gameObject);
            // Find returns the first match in scene order, and destroyed copies leave the list, so
            // only the original can match.
            Assert.Same(sound.gameObject, GameObject.Find("SoundManager"));
        }
    }

    [Fact]
    public void LoadingLoadsSceneTwoWithTheTimeScaleBackAtOne() {
        GameObject loading = new GameObject("Loading");
        loading.AddComponent<Loading>();
        Time.timeScale = 0;
        loading.SendMessage("Update");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        // False because LoadLevel destroyed the loading object, which was not kept with
        // DontDestroyOnLoad.
        Assert.False(loading);
    }

    [Fact]
    public void MoneyIsSavedAndPlaysItsClipThenTheClickIsSetBack() {
        GlobalGameObject global = manager<GlobalGameObject>("GlobalGameObject");
        SoundManager sound = manager<SoundManager>("SoundManager");
        AudioSource soundSource = sound.GetComponent<AudioSource>();
        global.clickSound = new AudioClip();
        global.bucksAddedAudio = new AudioClip();
        global.bucksSpentAudio = new AudioClip();

        global.addBucks(50);
        Assert.Equal(50, PlayerPrefs.GetInt("CurrentCash"));
        Assert.Same(global.bucksAddedAudio, soundSource.clip);
        Assert.True(soundSource.isPlaying);
        Assert.Same(global.clickSound, sound.soundToPlay);

        // No floor on cash: 50 - 80 gives -30. After each change soundToPlay is expected back on
        // the click clip.
        global.removeBucks(80);
        Assert.Equal(-30, PlayerPrefs.GetInt("CurrentCash"));
        Assert.Same(global.bucksSpentAudio, soundSource.clip);
        Assert.Same(global.clickSound, sound.soundToPlay);
    }

    [Fact]
    public void PlaySoundPlaysSoundToPlay() {
        SoundManager sound = manager<SoundManager>("SoundManager");
        sound.soundToPlay = new AudioClip();
        sound.playSound();
        Assert.Same(sound.soundToPlay, sound.GetComponent<AudioSource>().clip);
        Assert.True(sound.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MusicPlaysTracksInTurnChangesAndWrapsAndPauses() {
        MusicManager music = manager<MusicManager>("MusicManager");
        AudioSource source = music.GetComponent<AudioSource>();
        music.songs = new AudioClip[] { new AudioClip(), new AudioClip(), new AudioClip() };
        // Index 4 is past the three songs; Update is expected to settle on index 1 and play it.
        music.currentSong = 4;
        music.gameObject.SendMessage("Update");
        Assert.Equal(1, music.currentSong);
        Assert.Same(music.songs[1], source.clip);
        Assert.True(source.isPlaying);

        music.changeMusic();
        Assert.Same(music.songs[2], source.clip);
        music.changeMusic();
        Assert.Equal(0, music.currentSong);
        Assert.Same(music.songs[0], source.clip);
        Assert.True(source.isPlaying);

        // Playback must stay stopped through an Update after the pause, and resume on the same
        // clip.
        music.pauseMusic();
        music.gameObject.SendMessage("Update");
        Assert.False(source.isPlaying);
        music.resumeMusic();
        music.gameObject.SendMessage("Update");
        Assert.True(source.isPlaying);
        Assert.Same(music.songs[0], source.clip);

        // Stopping the source acts as the song ending, so the next Update is expected to move on
        // to song 1.
        source.Stop();
        music.gameObject.SendMessage("Update");
        Assert.Equal(1, music.currentSong);
        Assert.Same(music.songs[1], source.clip);
    }

    [Fact]
    public void ResetRotationZeroesOnlyTheRoll() {
        GameObject rolled = new GameObject("Rolled");
        rolled.transform.localEulerAngles = new Vector3(10, 20, 30);
        rolled.AddComponent<ResetRotation>();
        rolled.SendMessage("Update");
        Assert.Equal(new Vector3(10, 20, 0), rolled.transform.localEulerAngles);
    }

    /// <summary>
    /// Zebras and stags get speed 5 and foxes 6; zebras gallop, the others run. Only tags ending in
    /// "Run" start the path. Leaving resets every animal to speed 1 and the walk animation.
    /// </summary>
    [Theory]
    [InlineData("Zebra", 5, "galop")]
    [InlineData("Stag", 5, "run")]
    [InlineData("Fox", 6, "run")]
    [InlineData("ZebraRun", 5, "galop")]
    [InlineData("StagRun", 5, "run")]
    [InlineData("FoxRun", 6, "run")]
    public void SpeedZoneSpeedsAnAnimalUpUntilItLeaves(string tag, float speed, string run) {
        GameObject zone = new GameObject("SpeedZone");
        zone.AddComponent<TriggerLogic>();
        splineMove move;
        Animation animation;
        Collider collider = animal(tag, out move, out animation);
        zone.SendMessage("OnTriggerEnter", collider);
        Assert.Equal(speed, move.speed);
        Assert.True(animation.IsPlaying(run));
        Assert.Equal(tag.EndsWith("Run"), move.moveStarted);
        zone.SendMessage("OnTriggerExit", collider);
        Assert.Equal(1, move.speed);
        Assert.True(animation.IsPlaying("walk"));
    }

    [Fact]
    public void RunAnimalIsResumedOnLaterEntriesAndExits() {
        GameObject zone = new GameObject("SpeedZone");
        zone.AddComponent<TriggerLogic>();
        splineMove move;
        Animation animation;
        Collider collider = animal("StagRun", out move, out animation);
        zone.SendMessage("OnTriggerEnter", collider);
        // Paused is set by hand, as the asset's Pause would set it; the later exit and entry must
        // each resume the animal.
        move.paused = true;
        zone.SendMessage("OnTriggerExit", collider);
        Assert.False(move.paused);
        move.paused = true;
        zone.SendMessage("OnTriggerEnter", collider);
        Assert.False(move.paused);
        Assert.True(move.moveStarted);
    }

    [Fact]
    public void SpeedZoneTakesOneAnimalAtATime() {
        GameObject zone = new GameObject("SpeedZone");
        zone.AddComponent<TriggerLogic>();
        splineMove zebra, fox;
        Animation zebraAnimation, foxAnimation;
        Collider zebraCollider = animal("Zebra", out zebra, out zebraAnimation);
        Collider foxCollider = animal("FoxRun", out fox, out foxAnimation);
        zone.SendMessage("OnTriggerEnter", zebraCollider);
        zone.SendMessage("OnTriggerEnter", foxCollider);
        // While the zebra is inside, the fox's entry is ignored, so its speed stays at the default
        // 0.
        Assert.Equal(0, fox.speed);
        Assert.False(fox.moveStarted);

        zone.SendMessage("OnTriggerExit", zebraCollider);
        zone.SendMessage("OnTriggerEnter", foxCollider);
        Assert.Equal(6, fox.speed);
        Assert.True(fox.moveStarted);

        // The zebra's re-entry and exit while the fox holds the zone are expected to leave the fox
        // alone until the fox itself exits.
        zone.SendMessage("OnTriggerEnter", zebraCollider);
        zone.SendMessage("OnTriggerExit", zebraCollider);
        zone.SendMessage("OnTriggerExit", foxCollider);
        Assert.Equal(1, fox.speed);
        Assert.True(foxAnimation.IsPlaying("walk"));
    }
}
