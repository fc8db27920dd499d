using UnityEngine;

public class Loading : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	    // Switches only once scene index 2 is fully streamed (progress exactly 1), and restores
	    // the time scale first in case the game was paused.
	    if(Application.GetStreamProgressForLevel(2) == 1){
            Time.timeScale = 1;
            Application.LoadLevel(2);
        }
	}
}
