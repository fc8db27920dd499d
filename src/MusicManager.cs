using UnityEngine;

/// <summary>
/// Persistent music singleton that plays its tracks in turn.
/// </summary>
public class MusicManager : MonoBehaviour {

    private static MusicManager instance = null;
    public AudioClip[] songs;
    public int currentSong;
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
        DontDestroyOnLoad(gameObject);

	}
	
	// Update is called once per frame
	void Update () {
        // A finished track is replaced by the next one on the next frame; the modulo wraps from
        // the last back to 0 and keeps an out-of-range currentSong inside the array. A paused
        // (disabled) source keeps its track. An empty songs array divides by zero here.
        if (!GetComponent<AudioSource>().isPlaying){
            if (GetComponent<AudioSource>().enabled && GetComponent<AudioSource>().clip != null) {
                currentSong++;
            }
            currentSong = currentSong % songs.Length;
            GetComponent<AudioSource>().clip = songs[currentSong];
            GetComponent<AudioSource>().Play();
        }
	}
    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void pauseMusic() {

        // Disabling the source makes isPlaying false; Update keeps running but leaves the
        // track in place until resumeMusic turns the source back on.
        gameObject.GetComponent<AudioSource>().enabled = false;

    }

    public void resumeMusic()
    {

        gameObject.GetComponent<AudioSource>().enabled = true;
        gameObject.GetComponent<AudioSource>().Play();

    }

    public void changeMusic() {

        GetComponent<AudioSource>().Stop();

        // Advance one track, wrapping from the last back to 0.
        if (currentSong < songs.Length - 1)
        {
            currentSong++;
        }
        else {
            currentSong = 0;
        }

        GetComponent<AudioSource>().clip = songs[currentSong];
        GetComponent<AudioSource>().Play();


    }
}
