using UnityEngine;

/// <summary>
/// Letterboxes or pillarboxes the main camera so the view keeps a 9:16 portrait shape.
/// </summary>
public class AspectForcer : MonoBehaviour {

  private float targetAspectWidth = 9f;
  private float targetAspectHeight = 16f;

  void Awake() {
    float width = Screen.width;
		float height = Screen.height;
		float targetRatioWidth = width * (targetAspectHeight / targetAspectWidth);
		float wr = 1f;
		float hr = 1f;
		float x = 0;
		float y = 0;
		// hr is the needed height share, e.g. 1080x1920 gives 1920/1920 = 1, no bars.
		hr = targetRatioWidth / height;
		// Above 1 the screen is too short, so the width is narrowed and centred instead, at full
		// height; e.g. 1080x1080 gives width 0.5625, x 0.219.
		if (hr > 1f)
		{
			float targetRatioHeight = height * (targetAspectWidth / targetAspectHeight);
			wr = targetRatioHeight / width;
			x = (1f - wr) / 2f;
			hr = 1f;
		}
		else
		{
			// Otherwise bars go top and bottom, centred; e.g. 1080x2400 gives height 0.8, y 0.1.
			y = (1f - hr) / 2f;
		}
		Rect newCameraRect = new Rect();
		newCameraRect.x = x;
		newCameraRect.y = y;
		newCameraRect.width = wr;
		newCameraRect.height = hr;
		 
		Camera.main.rect = newCameraRect;
  }
}
