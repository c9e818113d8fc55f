using UnityEngine;

public class WindowShadeController : MonoBehaviour {

    private SpriteRenderer spriteRenderer;
    private Color oldColor;
    private int count;

    private bool darken;
    private bool lighten;

	// Use this for initialization
	void Start () {
        spriteRenderer = this.GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;

        // start the darkening phase because we are fading in
        darken = true;
	}
	
	// Update is called once per frame
	void Update () {
        // gradually increase the shade until an opacity of 60%
		if(oldColor.a < 0.6f && darken) {
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a + .02f);
            oldColor = spriteRenderer.color;

        // stop darkening after we have the transparency
        } else if(oldColor.a >= 0.6f && darken) {
            darken = false;

            // begin transparency phase
        } else if(lighten) {
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a - .02f);
            oldColor = spriteRenderer.color;

            // destory object after we have completely faded away
            if(oldColor.a <= 0) {
                Destroy(this.gameObject);
            }
        }

        
    }

    public void Lighten() {
        lighten = true;
    }
}
