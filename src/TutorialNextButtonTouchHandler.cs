/*
 * On a Next tap, removes the first tutorial canvas and spawns the second at x = -10. The new
 * canvas is switched to world space, rendered by the main camera, and given a target x of 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialNextButtonTouchHandler : MonoBehaviour
{
    [SerializeField] GameObject tutorial2Canvas;

    public void nextTouched()
    {
        GameObject.Find("Tutorial1 Canvas").GetComponent<CustomLEDController>().Destroy(10, 5); //Slide the message off screen and destroy it

        GameObject instantiatedTutorial2Canvas = Instantiate(tutorial2Canvas, new Vector3(-10, 0), Quaternion.identity);
        instantiatedTutorial2Canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        instantiatedTutorial2Canvas.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        instantiatedTutorial2Canvas.GetComponent<CustomLEDController>().SetTargetX(0, 10f);
    }
}
