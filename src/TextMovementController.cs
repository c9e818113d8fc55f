using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Slides a UI element sideways once SetTargetX is called and snaps it to the target local x when it
/// comes within 1 unit.
/// </summary>
public class TextMovementController : MonoBehaviour
{
    private float targetX, speed;

    private bool slide;

    private RectTransform rectTransform;

    // Use this for initialization
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    void FixedUpdate()
    {
        if (slide)
        {
            rectTransform.Translate(new Vector3((targetX - rectTransform.localPosition.x) * Time.deltaTime * speed, 0, 0));
            if (Mathf.Abs(targetX - rectTransform.localPosition.x) < 1)
            {
                Debug.Log("Turning Off Slide");
                rectTransform.localPosition = new Vector3(targetX, rectTransform.localPosition.y, rectTransform.localPosition.z);
                slide = false;
            }
        }
    }

    public void SetTargetX(float targetX, float speed)
    {
        this.targetX = targetX;
        this.speed = speed;
        slide = true;
    }
}
