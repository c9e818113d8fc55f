/*
 * Handles the save-pattern button and persists pattern blueprints. A press dims the button to
 * alpha 0.25, dragging off restores it, and a release on it opens a darkened shade and slides the
 * save dialog in from x = 10. A slot counter, "savedPatternNumber", is loaded from PlayerPrefs in
 * Start. SaveBlueprint writes a pattern into the current slot and advances the counter, so each
 * save takes a new slot.
 */
using UnityEngine;

public class SaveButtonTouchHandler : MonoBehaviour, ButtonInterface {

  [SerializeField] GameObject shade;
  [SerializeField] GameObject savePatternDialog;
  [SerializeField] GameObject patternSavedBanner;

  GameObject instantiatedShade;
  GameObject instantiatedSavePatternDialog;
  GameObject instantiatedPatternSavedBanner;

  Collider2D hit1;
  Collider2D hit2;
  Collider2D hit3;

  SpriteRenderer spriteRenderer;
  Color oldColor;

  bool touched;

  int savedPatternNumber;

	void Start () {
    spriteRenderer = GetComponent<SpriteRenderer>();
    oldColor = spriteRenderer.color;

    // On first run the counter is seeded to 0 so the first save uses slot 0.
    if(PlayerPrefs.HasKey("savedPatternNumber")) {
      savedPatternNumber = PlayerPrefs.GetInt("savedPatternNumber");
    } else {
      savedPatternNumber = 0;
      PlayerPrefs.SetInt("savedPatternNumber", 0);
    }
	}

	void Update () {
	  if(Input.GetMouseButtonDown(0)) {
      CheckTouch1(Input.mousePosition);
    } else if(Input.GetMouseButton(0)) {
      CheckTouch2(Input.mousePosition);
    } else if (Input.GetMouseButtonUp(0)){
      CheckTouch3(Input.mousePosition);
    }
	}

  public void CheckTouch1(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hit1 != null && hit1.gameObject == gameObject) {
      spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.25f);
      touched = true;
    }
  }

  public void CheckTouch2(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hit2 == null || (hit2 != null && hit2.gameObject != gameObject)) {
      if(touched) {
        touched = false;
        // Restores the button's original alpha rather than a fixed value.
        spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a);
      }
    }
  }

  public void CheckTouch3(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hit3 != null && hit3.gameObject == gameObject && touched) {
      // The shade sits at z -20, in front of the scene, before the dialog slides over it.
      instantiatedShade = Instantiate(shade, new Vector3(0, 0, -20), Quaternion.identity);
      instantiatedShade.GetComponent<DarkenShadeController>().Darken();
      instantiatedSavePatternDialog = Instantiate(savePatternDialog, new Vector3(10, 0, 0), Quaternion.identity);
      instantiatedSavePatternDialog.GetComponent<CustomLEDController>().SetTargetX(0, 10);
    }

    // Every release clears the press state, on the button or not.
    touched = false;
    spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a);
  }

  /// <summary>
  /// Keys take the form "savedPattern{n}{field}", with "LED{i}Red/Green/Blue" for each colour; for
  /// example, slot 2 and LED 0 give "savedPattern2LED0Red". Length records how many LED entries
  /// follow.
  /// </summary>
  void SaveBlueprint(SavedPatternBlueprint blueprint) {
    PlayerPrefs.SetString("savedPattern" + savedPatternNumber + "Active", "true");
    PlayerPrefs.SetInt("savedPattern" + savedPatternNumber + "Length", blueprint.GetLEDList().Count);
    for(int i = 0; i < blueprint.GetLEDList().Count; i++) {
      Debug.Log("red = " + blueprint.GetLEDList()[i].r);
      PlayerPrefs.SetFloat("savedPattern" + savedPatternNumber + "LED" + i + "Red", blueprint.GetLEDList()[i].r);
      PlayerPrefs.SetFloat("savedPattern" + savedPatternNumber + "LED" + i + "Green", blueprint.GetLEDList()[i].g);
      PlayerPrefs.SetFloat("savedPattern" + savedPatternNumber + "LED" + i + "Blue", blueprint.GetLEDList()[i].b);
    }
    PlayerPrefs.SetString("savedPattern" + savedPatternNumber + "Type", blueprint.GetPatternType());
    PlayerPrefs.SetInt("savedPattern" + savedPatternNumber + "Gap", blueprint.GetGap());
    PlayerPrefs.SetInt("savedPattern" + savedPatternNumber + "Speed", blueprint.GetSpeed());
    // Runs before the increment because it reads back keys using the current slot number.
    PrintOutSavedPattern();
    // The counter is persisted right after use; this code never reuses or frees a slot.
    savedPatternNumber++;
    PlayerPrefs.SetInt("savedPatternNumber", savedPatternNumber);
  } 

  void PrintOutSavedPattern() {
    // Reads the count back from PlayerPrefs rather than from the blueprint, confirming what was
    // written.
    for(int i = 0; i < PlayerPrefs.GetInt("savedPattern" + savedPatternNumber + "Length"); i++) {
      Debug.Log("savedPattern" + savedPatternNumber + "LED" + i + "Color = " + PlayerPrefs.GetFloat("savedPattern" + savedPatternNumber + "LED" + i + "Red")
          + "&" + PlayerPrefs.GetFloat("savedPattern" + savedPatternNumber + "LED" + i + "Green")
          + "&" + PlayerPrefs.GetFloat("savedPattern" + savedPatternNumber + "LED" + i + "Blue")); 
    }
    Debug.Log("savedPattern" + savedPatternNumber + "Type = " + PlayerPrefs.GetString("savedPattern" + savedPatternNumber + "Type"));
    Debug.Log("savedPattern" + savedPatternNumber + "Gap = " + PlayerPrefs.GetInt("savedPattern" + savedPatternNumber + "Gap"));
    Debug.Log("savedPattern" + savedPatternNumber + "Speed = " + PlayerPrefs.GetInt("savedPattern" + savedPatternNumber + "Speed"));
  }
}
