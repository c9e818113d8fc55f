/*
 * Turns a tap on this save button into a saved pattern stored in PlayerPrefs. Start caches the
 * slot counter from the open save dialog, which must already exist when this object starts. Update
 * sends press, hold and release to CheckTouch1, CheckTouch2 and CheckTouch3: pressing dims the
 * sprite, dragging off restores it, and releasing on the button asks the dialog to accept the
 * name. When the dialog accepts, the handler closes the dialog, slides in a confirmation banner
 * and writes the current blueprint from ScreenManager under the cached slot number.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class SavePatternButtonTouchHandler : MonoBehaviour, ButtonInterface
{

    [SerializeField]
    private GameObject patternSavedConfirmationBanner;
    private GameObject instantiatedPatternSavedConfirmationBanner;

    private SavePatternDialogHandler savePatternDialogHandler;

    private Collider2D hit1, hit2, hit3;
    private SpriteRenderer spriteRenderer;
    private Color oldColor;

    /// <summary>
    /// Slot number used in every PlayerPrefs key SaveBlueprint writes; it is copied from the dialog
    /// once in Start and then advanced here on its own.
    /// </summary>
    private int savedPatternNumber;

    /// <summary>
    /// True only between a press that began on this button and a release or a drag off it.
    /// </summary>
    private bool touched;

    private string savedPatternText;

    // Use this for initialization
    void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;
        savePatternDialogHandler = GameObject.Find("Save Pattern Dialog(Clone)").GetComponent<SavePatternDialogHandler>();
        savedPatternNumber = savePatternDialogHandler.SavedPatternNumber;
    }
	
	// Update is called once per frame
	void Update () {
        // These are else-if branches, so the frame of the press calls only CheckTouch1 and never
        // CheckTouch2.
        if (Input.GetMouseButtonDown(0))
        {
            CheckTouch1(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            CheckTouch2(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            CheckTouch3(Input.mousePosition);
        }
    }

    public void CheckTouch1(Vector3 pos)
    {
        var p = Camera.main.ScreenToWorldPoint(pos);
        hit1 = Physics2D.OverlapPoint(new Vector2(p.x, p.y));
        if (hit1 != null && hit1.gameObject == this.gameObject)
        {
            touched = true;
            // Dims the button to 60% alpha while keeping its original RGB, as pressed feedback.
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.6f);
        }
    }

    public void CheckTouch2(Vector3 pos)
    {
        var p = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(p.x, p.y));
        // If the pointer leaves the button while held, the press is cancelled and the full alpha
        // comes back, so a later release on the button does nothing.
        if (hit2 == null || (hit2 != null && hit2.gameObject != this.gameObject))
        {
            if (touched)
            {
                touched = false;
                spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);
            }
        }
    }

    public void CheckTouch3(Vector3 pos)
    {
        var p = Camera.main.ScreenToWorldPoint(pos);
        hit3 = Physics2D.OverlapPoint(new Vector2(p.x, p.y));
        // The && chain short-circuits, so SaveStringAsNewPattern runs only for a real tap on this
        // button; if it returns false because the name is taken, nothing is saved.
        if (hit3 != null && hit3.gameObject == this.gameObject && touched &&
            GameObject.Find("Save Pattern Dialog(Clone)").GetComponent<SavePatternDialogHandler>().SaveStringAsNewPattern())
        {
            // The name must be read before HideText, because HideText empties the dialog's text.
            savedPatternText = GameObject.Find("Save Pattern Dialog(Clone)").GetComponent<SavePatternDialogHandler>().PatternName;
            GameObject.Find("Save Pattern Dialog(Clone)").GetComponent<SavePatternDialogHandler>().HideText(false);
            GameObject.Find("Save Pattern Dialog(Clone)").GetComponent<CustomLEDController>().Destroy(10, 7);
            // The banner starts at x = -10 and SetTargetX(0, 10) moves it to the centre.
            instantiatedPatternSavedConfirmationBanner = Instantiate(patternSavedConfirmationBanner,
                new Vector3(-10, 0, 0), Quaternion.identity);
            instantiatedPatternSavedConfirmationBanner.GetComponent<CustomLEDController>().SetTargetX(0, 10);
            SaveBlueprint(GameObject.Find("Screen Instantiator").GetComponent<ScreenManager>().GetSavedPatternBlueprint());
            for (int i = 0; i < instantiatedPatternSavedConfirmationBanner.transform.childCount; i++)
            {
                if (instantiatedPatternSavedConfirmationBanner.transform.GetChild(i).name == "Point Light (1)")
                {
                    instantiatedPatternSavedConfirmationBanner.transform.GetChild(i).GetComponent<MoveLeftAndRight>()
                        .StartMovement(-8, 8, 5);
                }
            }
        }

        // Runs on every release, hit or not, so the button always returns to full alpha and
        // unpressed.
        touched = false;
        spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);
    }

    /// <summary>
    /// Writes one pattern as flat keys under the current slot. For slot 3 with two LEDs, it writes
    /// savedPattern3Name, savedPattern3Active, savedPattern3Length = 2, savedPattern3LED0Red
    /// through savedPattern3LED1Blue, and then Type, Gap and Speed.
    /// </summary>
    private void SaveBlueprint(SavedPatternBlueprint blueprint)
    {
        PlayerPrefs.SetString("savedPattern" + savedPatternNumber + "Name", savedPatternText);
        Debug.Log("PatternName = " + savedPatternText);
        PlayerPrefs.SetString("savedPattern" + savedPatternNumber + "Active", "true");
        // Length tells readers how many LED{i} colour triples to load back.
        PlayerPrefs.SetInt("savedPattern" + savedPatternNumber + "Length", blueprint.GetLEDList().Count);
        for (int i = 0; i < blueprint.GetLEDList().Count; i++)
        {
            Debug.Log("red = " + blueprint.GetLEDList()[i].r);
            PlayerPrefs.SetFloat("savedPattern" + savedPatternNumber + "LED" + i + "Red", blueprint.GetLEDList()[i].r);
            PlayerPrefs.SetFloat("savedPattern" + savedPatternNumber + "LED" + i + "Green", blueprint.GetLEDList()[i].g);
            PlayerPrefs.SetFloat("savedPattern" + savedPatternNumber + "LED" + i + "Blue", blueprint.GetLEDList()[i].b);
        }
        PlayerPrefs.SetString("savedPattern" + savedPatternNumber + "Type", blueprint.GetPatternType());
        PlayerPrefs.SetInt("savedPattern" + savedPatternNumber + "Gap", blueprint.GetGap());
        PlayerPrefs.SetInt("savedPattern" + savedPatternNumber + "Speed", blueprint.GetSpeed());
            
        // Moves to the next slot and stores the new counter, so the next save does not overwrite
        // this one.
        savedPatternNumber++;
        PlayerPrefs.SetInt("savedPatternNumber", savedPatternNumber);
    }
    
}
