/*
 * Animates one of three coloured loading dots. SetTargetFadeAndSlide starts a slow eased slide
 * while the alpha rises to full. When the blue dot reaches its target, it gives the red, green and
 * blue dots random new targets and switches all three into a faster loading slide. In that slide
 * each dot picks a fresh target whenever it arrives, so they keep moving until
 * SetLoadingSlide(false).
 */
using UnityEngine;

public class EllipsisDotController : MonoBehaviour {
    
    float targetX;
    float targetY;
    bool slide;
    bool loadingSlide;
    bool fade;
    SpriteRenderer spriteRenderer;
    Color oldColor;

	// Use this for initialization
	void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;
	}
	
	// Update is called once per frame
	void Update () {
        if (slide) {
            // Moves 2·deltaTime of the remaining distance each frame, an easing that slows near
            // the target. At 60 fps that is about 3.3% per frame.
            transform.Translate(new Vector3((targetX - transform.position.x), (targetY - transform.position.y), 0) * Time.deltaTime * 2);
            if (Mathf.Abs(targetX - transform.position.x) < 0.01f) {
                if (Mathf.Abs(targetY - transform.position.y) < 0.01f) {
                    slide = false;
                    // Only the blue dot arriving starts the loading phase; red or green arriving
                    // just stops their own slide.
                    if (name == "Blue Ellipsis Dots(Clone)") {
                        GameObject.Find("Red Ellipsis Dots(Clone)").GetComponent<EllipsisDotController>().SetNewTarget();
                        GameObject.Find("Green Ellipsis Dots(Clone)").GetComponent<EllipsisDotController>().SetNewTarget();
                        SetNewTarget();
                        GameObject.Find("Red Ellipsis Dots(Clone)").GetComponent<EllipsisDotController>().SetLoadingSlide(true);
                        GameObject.Find("Green Ellipsis Dots(Clone)").GetComponent<EllipsisDotController>().SetLoadingSlide(true);
                        SetLoadingSlide(true);
                    }
                }
            }
        }
        if (fade) {
            // Alpha grows by 0.02 per frame, not per second, so the fade length depends on frame
            // rate. From 0 it takes 50 frames.
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a + 0.02f);
            oldColor = spriteRenderer.color;
            if (oldColor.a >= 1) {
                fade = false;
            }
        }
        if (loadingSlide) {
            // Same easing as the slide above, at 7·deltaTime and with a looser 0.04 arrival band.
            transform.Translate(new Vector3((targetX - transform.position.x), (targetY - transform.position.y), 0f) * Time.deltaTime * 7f);
            if (Mathf.Abs(targetX - transform.position.x) < 0.04f) {
                if (Mathf.Abs(targetY - transform.position.y) < 0.04f) {
                    SetNewTarget();
                }
            }
        }
    }

    public void SetTargetFadeAndSlide(float targetX, float targetY) {
        this.targetX = targetX;
        this.targetY = targetY;

        slide = true;
        fade = true;
    }

    public void SetNewTarget() {
        // x is drawn between 0.85 and 1.1, so loading dots wander within a narrow strip.
        targetX = Random.Range(0.85f, 1.1f);
        targetY = Random.Range(0.14f, -0.1f);
    }

    public void SetLoadingSlide(bool loadingSlide) {
        this.loadingSlide = loadingSlide;
    }
}
