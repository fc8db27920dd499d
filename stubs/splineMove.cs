// Stand-in for the path-follower asset (SWS, splineMove), which cannot be had here: it keeps the
// state that src/ reads and sets, and moves nothing (the path and its tween are the asset's).
using UnityEngine;

namespace SWS {

    public class splineMove : MonoBehaviour {
        public float speed;
        public bool moveStarted;
        /// <summary>Set as the asset's Pause would.</summary>
        public bool paused;

        public void StartMove() {
            moveStarted = true;
        }

        public void Resume() {
            paused = false;
        }

        public void ChangeSpeed(float value) {
            speed = value;
        }
    }
}
