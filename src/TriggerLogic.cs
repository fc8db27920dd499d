/*
 * Switches an animal's spline speed and animation as it passes through a zone, and the collider's
 * tag picks the values. Plain tags (Zebra, Stag, Fox) only change speed and animation. Run tags
 * also start the spline if it has never begun, or resume it otherwise, guarded by movementStarted.
 * On exit, only the collider saved as triggeredBy is slowed back, and Run tags also resume the
 * spline and clear movementStarted.
 */
using UnityEngine;
using SWS;

/// <summary>
/// Trigger zone that speeds animals up while they are inside it. One triggered flag serves the
/// whole zone, so a second animal entering while another is inside is ignored, its exit too,
/// until the first leaves.
/// </summary>
public class TriggerLogic : MonoBehaviour {
    /// <summary>
    /// Set only when an entering collider has one of the six handled tags, and cleared only when
    /// that same collider exits; while it is set, every entry is ignored.
    /// </summary>
    bool triggered = false;
    /// <summary>
    /// Holds the last collider that entered while the flag was clear, tagged or not; exit handling
    /// runs only for this exact collider.
    /// </summary>
    Collider triggeredBy;
    /// <summary>
    /// Set on a Run entry and cleared on a Run exit, alongside triggered.
    /// </summary>
    bool movementStarted = false;
    bool alreadyExited = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerEnter(Collider other) {

        if (!triggered) {
            // Fox gets speed 6 and Zebra and Stag get 5; a crossfade length of 0 switches the clip
            // at once.
            if (other.gameObject.tag == "Zebra") {

                // Both the splineMove and the Animation are looked up on the collider's object or
                // its parents; these lines assume both are present.
                other.GetComponentInParent<splineMove>().ChangeSpeed(5);
                other.GetComponentInParent<Animation>().CrossFade("galop", 0);
                triggered = true;
            }else
            if (other.gameObject.tag == "Stag") {

                other.GetComponentInParent<splineMove>().ChangeSpeed(5);
                other.GetComponentInParent<Animation>().CrossFade("run", 0);
                triggered = true;
            }else
            if (other.gameObject.tag == "Fox") {

                other.GetComponentInParent<splineMove>().ChangeSpeed(6);
                other.GetComponentInParent<Animation>().CrossFade("run", 0);
                triggered = true;
            }else


                if (other.gameObject.tag == "ZebraRun") {
                    // moveStarted picks the call: a spline that has never begun gets StartMove,
                    // and one that already began gets Resume.
                    if (!movementStarted && !other.GetComponentInParent<splineMove>().moveStarted) {
                        other.GetComponentInParent<splineMove>().StartMove();
                        movementStarted = true;
                    }
                    else if (!movementStarted && other.GetComponentInParent<splineMove>().moveStarted) {
                        other.GetComponentInParent<splineMove>().Resume();
                        movementStarted = true;
                    }

                    // Speed and animation are set after the spline is started or resumed,
                    // whichever branch ran.
                    other.GetComponentInParent<splineMove>().ChangeSpeed(5);
                    other.GetComponentInParent<Animation>().CrossFade("galop", 0);
                    triggered = true;
                }else
            if (other.gameObject.tag == "StagRun") {
                if (!movementStarted && !other.GetComponentInParent<splineMove>().moveStarted) {
                    other.GetComponentInParent<splineMove>().StartMove();
                    movementStarted = true;
                }
                else if (!movementStarted && other.GetComponentInParent<splineMove>().moveStarted) {
                    other.GetComponentInParent<splineMove>().Resume();
                    movementStarted = true;
                }

                other.GetComponentInParent<splineMove>().ChangeSpeed(5);
                other.GetComponentInParent<Animation>().CrossFade("run", 0);
                triggered = true;
            }else
            if (other.gameObject.tag == "FoxRun") {
                if (!movementStarted && !other.GetComponentInParent<splineMove>().moveStarted) {
                    other.GetComponentInParent<splineMove>().StartMove();
                    movementStarted = true;
                }
                else if (!movementStarted && other.GetComponentInParent<splineMove>().moveStarted) {
                    other.GetComponentInParent<splineMove>().Resume();
                    movementStarted = true;
                }

                other.GetComponentInParent<splineMove>().ChangeSpeed(6);
                other.GetComponentInParent<Animation>().CrossFade("run", 0);
                triggered = true;
            }
            
            // Runs for every collider while the flag is clear, so an untagged collider also
            // replaces triggeredBy; its later exit does nothing because triggered stays false.
            triggeredBy = other;
        }
    }

    /// <summary>
    /// Leaving drops the animal that set the flag back to speed 1 and the walk animation, and
    /// clears the flag.
    /// </summary>
    public void OnTriggerExit(Collider other) {
        if (triggered && other == triggeredBy) {
            if (other.gameObject.tag == "Zebra") {

                other.GetComponentInParent<splineMove>().ChangeSpeed(1);
                other.GetComponentInParent<Animation>().CrossFade("walk", 0);
                triggered = false;
            }else
            if (other.gameObject.tag == "Stag") {

                other.GetComponentInParent<splineMove>().ChangeSpeed(1);
                other.GetComponentInParent<Animation>().CrossFade("walk", 0);
                triggered = false;
            }
            else if (other.gameObject.tag == "Fox") {

                other.GetComponentInParent<splineMove>().ChangeSpeed(1);
                other.GetComponentInParent<Animation>().CrossFade("walk", 0);
                triggered = false;
            }else

                if (other.gameObject.tag == "ZebraRun") {
                    // Run exits call Resume before dropping to speed 1 and also clear
                    // movementStarted, so the next Run entry starts or resumes the spline again.
                    other.GetComponentInParent<splineMove>().Resume();
                    other.GetComponentInParent<splineMove>().ChangeSpeed(1);
                    other.GetComponentInParent<Animation>().CrossFade("walk", 0);
                    triggered = false;
                    movementStarted = false;
                }else
            if (other.gameObject.tag == "StagRun") {
                other.GetComponentInParent<splineMove>().Resume();
                other.GetComponentInParent<splineMove>().ChangeSpeed(1);
                other.GetComponentInParent<Animation>().CrossFade("walk", 0);
                triggered = false;
                movementStarted = false;
            }else
            if (other.gameObject.tag == "FoxRun") {
                other.GetComponentInParent<splineMove>().Resume();
                other.GetComponentInParent<splineMove>().ChangeSpeed(1);
                other.GetComponentInParent<Animation>().CrossFade("walk", 0);
                triggered = false;
                movementStarted = false;
            }

        }
    }
}
