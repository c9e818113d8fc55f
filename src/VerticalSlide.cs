using UnityEngine;

/// <summary>
/// Eases the object toward targetY, moving 7 times the remaining gap per second, so it slows down
/// as it gets closer.
/// </summary>
public class VerticalSlide : MonoBehaviour {
    private float targetY;
    private bool slide;
    private bool isBanner;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void FixedUpdate() {
        if(slide) {
            // 7f is just based on trial & error - want it to look somewhat natural, but not keep user waiting for too long
            transform.Translate(new Vector3(0, targetY - transform.position.y, 0) * Time.deltaTime * 7);

            // stop sliding after we have gotten close enough
            if(Mathf.Abs(targetY - transform.position.y) < .001f) {
                slide = false;
                transform.position = new Vector3(transform.position.x, targetY, transform.position.z);

                // isBanner is never set to true in this class, since IsBanner has an empty body.
                if(isBanner) {
                    Debug.Log("Decreasing Total Move Number");
                    GameObject.Find("Screen Instantiator").GetComponent<SavedPatternsScreenHandler>().DecreaseTotalMoveNumber();
                }
            }
        }
    }

    public void IsBanner() {
    }

    public void SetTargetY(float targetY) {
        this.targetY = targetY;
        this.slide = true;
    }

    public void Slide() {
        slide = true;
    }
}
