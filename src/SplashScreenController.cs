using UnityEngine;

/// <summary>
/// Fades the splash screen's sprite in over whatever is on screen, 0.04 alpha per FixedUpdate
/// like DarkenShadeController, until it is opaque.
/// </summary>
public class SplashScreenController : MonoBehaviour {

	private bool darken;
	private SpriteRenderer spriteRenderer;

	void FixedUpdate () {
		if (darken) {
			Color oldColor = spriteRenderer.color;
			if (oldColor.a + 0.04f >= 1f) {
				spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);
				darken = false;
			} else {
				spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a + 0.04f);
			}
		}
	}

	/// <summary>
	/// Called straight after Instantiate, before Start, so the renderer is looked up here.
	/// </summary>
	public void Darken() {
		spriteRenderer = GetComponent<SpriteRenderer>();
		darken = true;
	}
}
