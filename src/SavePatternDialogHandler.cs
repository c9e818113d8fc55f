/*
 * Runs the name-entry dialog for saving a pattern, and owns the persisted slot counter
 * savedPatternNumber. Start reads the counter from PlayerPrefs and proposes a default name, and
 * Update shows the text field once the dialog has moved to the centre. SaveStringAsNewPattern
 * rejects a name already used by an active slot, or else advances the counter. HideText closes the
 * field and empties the name, so callers must read PatternName before calling it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class SavePatternDialogHandler : MonoBehaviour {

    [SerializeField]
    private GameObject patternNameAlreadyExists;
    private GUIStyle style;

    private int savedPatternNumber;

    private bool showText;

    /// <summary>
    /// Holds the text typed in the field; PatternName returns it and HideText empties it.
    /// </summary>
    private string stringToEdit = "Saved Pattern 1";

    // Use this for initialization
    void Start () {
        int numberOfPatternsSaved = 0;
        // In debug mode the counter key is deleted here, so the HasKey check below fails and the
        // counter starts again at 1.
        if (GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode)
        {
            savedPatternNumber = PlayerPrefs.GetInt("savedPatternNumber");
            PlayerPrefs.DeleteKey("savedPatternNumber");
            for (int i = 0; i < savedPatternNumber; i++)
            {
                PlayerPrefs.DeleteKey("savedPatternName" + i);
            }
        }
        // Counts the slots marked Active below the counter. For example, with counter 4 and slots
        // 1 and 2 active, the default name is "Saved Pattern 3".
        if (PlayerPrefs.HasKey("savedPatternNumber"))
        {
            savedPatternNumber = PlayerPrefs.GetInt("savedPatternNumber");
            for (int i = 0; i < savedPatternNumber; i++)
            {
                if (PlayerPrefs.GetString("savedPattern" + i + "Active") == "true")
                {
                    numberOfPatternsSaved++;
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("savedPatternNumber", 1);
            savedPatternNumber = 1;
        }
        numberOfPatternsSaved++;
        stringToEdit = "Saved Pattern " + numberOfPatternsSaved;

        style = new GUIStyle();
        style.fontSize = 36;
        style.clipping = TextClipping.Overflow;
    }

    void OnGUI()
    {
        if (showText)
        {
            // Places the field from camera pixel sizes and limits it to 100 characters. On a
            // 1080x1920 camera the rect is x 180, y about 624, width 720 and height 192.
            stringToEdit = GUI.TextField(new Rect(Camera.main.pixelWidth/6f, Camera.main.pixelHeight/3.075f, Camera.main.pixelWidth/1.5f, Camera.main.pixelHeight/10), stringToEdit, 100, style);
        }
    }

    public String PatternName
    {
        get { return stringToEdit; }
    }

    public bool SaveStringAsNewPattern()
    {
        // A name is taken while an active pattern's slot holds it under its Name key.
        PrintOutPatternNames();
        // Compares against every slot below the counter, and skips slots whose Active key is not
        // "true".
        for (int i = 0; i < savedPatternNumber; i++)
        {
            if (PlayerPrefs.GetString("savedPattern" + i + "Active") == "true" && PlayerPrefs.GetString("savedPattern" + i + "Name") == stringToEdit)
            {
                // If the "name exists" dialog is already open it is darkened instead of
                // duplicated. The method then returns false and leaves the counter unchanged.
                if (GameObject.Find("Pattern Name Exists Dialog(Clone)") == null)
                {
                    Instantiate(patternNameAlreadyExists);
                }
                else
                {
                    GameObject.Find("Pattern Name Exists Dialog(Clone)").GetComponent<PatternNameExistsDialogController>().Darken();
                }
                return false;
            }
        }
        // The name is stored with the pattern in slot savedPatternNumber, then the counter is
        // incremented and persisted.
        savedPatternNumber++;
        PlayerPrefs.SetInt("savedPatternNumber", savedPatternNumber);
        return true;
    }

    // Update is called once per frame
    void Update () {
        if (!showText)
        {
            // The text field appears only after the dialog has moved to within 0.1 of x = 0. After
            // that it stays shown until HideText.
            if (Mathf.Abs(transform.position.x) < 0.1f)
            {
                showText = true;
            }
        }
    }

    private void PrintOutPatternNames()
    {
        for (int i = 0; i < (savedPatternNumber - 1); i++)
        {
        }
    }

    /// <summary>
    /// Hides the field and empties the name. When lighten is true it also asks the "Shade(Clone)"
    /// object to lighten.
    /// </summary>
    public void HideText(bool lighten)
    {
        showText = false;
        stringToEdit = string.Empty;
        if (lighten)
        {
            GameObject.Find("Shade(Clone)").GetComponent<DarkenShadeController>().Lighten(true);
        }
    }

    public int SavedPatternNumber
    {
        get { return savedPatternNumber; }
        set { savedPatternNumber = value; }
    }
}
