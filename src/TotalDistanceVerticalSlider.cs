using UnityEngine;

/// <summary>
/// Moves the object by totalDistance in total, at speed times totalDistance per second, and clamps
/// the last step so it never overshoots.
/// </summary>
public class TotalDistanceVerticalSlider : MonoBehaviour {

    private float totalDistance;
    private float distanceMoved;
    private float distanceMovingThisFrame;
    private float speed;
    private bool slide;

	// Update is called once per frame
	void FixedUpdate () {

        // for scrolling purposes (and icon rendering) - must move 2 icons so that the user is able to see the next icon 
        // and will be able to tell that there is more icons to show (not necessary). Once we are on an icon, center it
        if(slide) {
            distanceMovingThisFrame = totalDistance * Time.deltaTime * speed;

            // Compares magnitudes so that negative, downward distances are clamped the same way.
            if(Mathf.Abs(distanceMoved + distanceMovingThisFrame) > Mathf.Abs(totalDistance)) {
                distanceMovingThisFrame = totalDistance - distanceMoved;
                slide = false;
            } 
            distanceMoved += distanceMovingThisFrame;

            transform.Translate(new Vector3(0, distanceMovingThisFrame, 0));

            if(!slide) {
                // Signals the handler exactly once, on the frame the move completes.
                GameObject.Find("Screen Instantiator").GetComponent<SavedPatternsScreenHandler>().FinishedMovingCheckIn();
            }
        }
    }

    public void SetTotalDistance(float totalDistance, float speed) {
        distanceMoved = 0;
        this.totalDistance = totalDistance;
        this.speed = speed;
        slide = true;
    }
}
