/*
 * Drags the brightness dot along a horizontal track and tints the colour wheel by the result. A
 * press on this slider starts a drag, but only while the colour wheel reports no drag of its own.
 * Each held frame moves the dot, turns its x into a 0–1 brightness, recomputes the colour from the
 * selector circle, and greys the wheel's material by that brightness. GetBrightness exposes the
 * value.
 */
using UnityEngine;

public class BrightnessSliderTouchHandler : MonoBehaviour {

  float newDotXPosition;
  float sliderPercentage;
  float maxX = 2.5f;
  bool fingerLifted;

  Vector3 wp;

  Collider2D hit;

  GameObject brightnessDot;
  GameObject colorWheel;
  GameObject selectorCircle;

  Shader colorWheelShader;
  SpriteRenderer spriteRenderer;
  ColorWheelTouchHandler colorWheelTouchHandler;
  CalculateColor calculateColor;
  SlideMenuSlideController slideMenuSlideController;

  void Start () {
    brightnessDot = GameObject.Find("Brightness Slider Dot");
    colorWheel = GameObject.Find("Color Wheel");
    selectorCircle = GameObject.Find("Selector Circle");
    spriteRenderer = colorWheel.GetComponent<SpriteRenderer>();
    // Update tints the wheel through the material's "_Color" property.
    spriteRenderer.material.shader = Shader.Find("Sprites/Default");
    colorWheelTouchHandler = colorWheel.GetComponent<ColorWheelTouchHandler>();
    calculateColor = GameObject.Find("Color Selection Controller").GetComponent<CalculateColor>();
    slideMenuSlideController = GameObject.Find("Slide Menu").GetComponent<SlideMenuSlideController>();
    // Brightness starts at full, matching a dot resting at the right end of the track.
    sliderPercentage = 1;
    fingerLifted = true;
  }

  void Update () {
    if(Input.GetMouseButtonDown(0) && colorWheelTouchHandler.GetFingerLifted()) {
      CheckTouch(Input.mousePosition);
    }
    if(Input.GetMouseButton(0) && !fingerLifted) {
      wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);

      // Clamped to the track, -2.5 to 2.5.
      newDotXPosition = Mathf.Clamp(wp.x, -maxX, maxX);

      brightnessDot.transform.position = new Vector3(newDotXPosition, brightnessDot.transform.position.y, -1);

      // Both branches add maxX, shifting the range to 0–5; dividing by 5 gives 0–1. For example, x
      // = -1.25 becomes 1.25 and then 0.25.
      if(newDotXPosition >= 0) {
        newDotXPosition = newDotXPosition + maxX;
      } else {
        newDotXPosition = maxX + newDotXPosition;
      }
      sliderPercentage = (newDotXPosition / 5f);

      calculateColor.CalculateNewColor(selectorCircle.transform.position.x, selectorCircle.transform.position.y);
      spriteRenderer.material.SetColor("_Color", new Color(sliderPercentage, sliderPercentage, sliderPercentage));
    }
    if(Input.GetMouseButtonUp(0) && !fingerLifted) {
      fingerLifted = true;
    }
  }

  public float GetBrightness() {
    return sliderPercentage;
  }

  void CheckTouch(Vector3 pos) {
    wp = Camera.main.ScreenToWorldPoint(pos);
    hit = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hit != null && hit.gameObject == gameObject) {
      fingerLifted = false;
    }
  }

  public bool GetFingerLifted() {
    return fingerLifted;
  }
}
