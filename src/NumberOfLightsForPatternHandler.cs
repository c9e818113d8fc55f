/*
 * Builds and removes a light-count picker screen. InstantiateScreen creates two number wheels, two
 * borders and a checkmark, and starts the borders and checkmark sliding toward their targets.
 * GetRidOfScreen later looks each object up by name and sends it off to be destroyed. One flag
 * guards both calls: a second build before teardown does nothing, and so does a teardown with
 * nothing shown.
 */
using UnityEngine;

public class NumberOfLightsForPatternHandler : MonoBehaviour
{
    //The following values are set in the Unity Inspector.
    [SerializeField]
    private GameObject numberWheel;
    [SerializeField]
    private GameObject numberOfLightsText;
    [SerializeField]
    private GameObject border;
    [SerializeField]
    private GameObject checkMark;
    
    private bool screenInstantiated;

    /// <summary>
    /// Screen Handlers:
    /// Instantiate Screen
    /// Get Rid of Screen
    /// Screen Instantiated
    /// </summary>
    
    public void InstantiateScreen()
    {
        if (screenInstantiated)
        {
            return;
        }
        // The flag is raised before anything is created, so a repeat call returns at the guard
        // above.
        screenInstantiated = true;
        GameObject instantiatedGameObject;
        instantiatedGameObject = Instantiate(numberWheel,
            new Vector3(-10, 10f, -10f),
            Quaternion.identity);
        // GetRidOfScreen finds the objects by these names, so a renamed object here breaks
        // teardown.
        instantiatedGameObject.name = "Number Wheel 1";
        instantiatedGameObject = Instantiate(numberWheel, 
            new Vector3(-10, 10f, -10f), 
            Quaternion.identity);
        instantiatedGameObject.name = "Number Wheel 2";
        instantiatedGameObject = Instantiate(border,
            new Vector3(-10f, 4.07f, 0),
            Quaternion.identity);
        instantiatedGameObject.GetComponent<LEDNumberPickerController>()
            .SetTargetX(0f);
        instantiatedGameObject.name = "Top Border";
        instantiatedGameObject = Instantiate(border,
            new Vector3(-10f, 1.86f, 0),
            Quaternion.identity);
        instantiatedGameObject.GetComponent<LEDNumberPickerController>()
            .SetTargetX(0f);
        instantiatedGameObject.name = "Bottom Border";
        // The checkmark enters from the right (x = 10) and stops at x = 1.85, while the borders
        // come in from x = -10 to 0.
        instantiatedGameObject = Instantiate(checkMark,
            new Vector3(10f, 1.19f, 0),
            Quaternion.identity);
        instantiatedGameObject.GetComponent<LEDNumberPickerController>()
            .SetTargetX(1.85f);
        
    }

    public void GetRidOfScreen()
    {
        if (!screenInstantiated)
        {
            return;
        }
        GameObject.Find("Number Wheel 1").GetComponent<NumberWheelSpinner>()
            .StartDestroy(-10, 4f);
        GameObject.Find("Number Wheel 2").GetComponent<NumberWheelSpinner>()
            .StartDestroy(-10, 4f);
        GameObject.Find("Top Border").GetComponent<LEDNumberPickerController>()
            .StartDestroy(-10f, 4f);
        GameObject.Find("Bottom Border").GetComponent<LEDNumberPickerController>()
            .StartDestroy(-10f, 4f);
        // This lookup relies on the "(Clone)" suffix Unity adds to the checkmark, which keeps its
        // default name. It leaves to the right like it came; the rest exit left.
        GameObject.Find("Checkmark(Clone)").GetComponent<LEDNumberPickerController>()
            .StartDestroy(10f, 4f);
        screenInstantiated = false;
    }

    public bool ScreenInstantiated()
    {
        return screenInstantiated;
    }
}
