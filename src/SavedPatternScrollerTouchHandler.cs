/*
 * Scrolls the saved-pattern list by vertical drag. A press that starts on this object records the
 * pointer's world y and turns on tracking. Each FixedUpdate moves every Canvas child by the y
 * change since the last step, then samples the pointer again. A release seen in Update turns
 * tracking off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class SavedPatternScrollerTouchHandler : MonoBehaviour
{
    private Collider2D hit, hit2;

    private bool touched;

    private float lastY, currentY;

    private GameObject canvas;

    // Use this for initialization
    void Start()
    {
        canvas = GameObject.Find("Canvas");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            CheckTouch1(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            touched = false;
        } 
    }

    void FixedUpdate()
    {
        if (touched)
        {
            for (int i = 0; i < canvas.transform.childCount; i++)
            {
                // Children named "Text(Clone)" are moved by the world delta times
                // Screen.height/10; on a 1920-high screen a 0.2 drag moves them by 38.4.
                if (canvas.transform.GetChild(i).name == "Text(Clone)")
                {
                    canvas.transform.GetChild(i).transform.Translate(new Vector3(0, (currentY - lastY) * Screen.height / 10, 0));
                }
                else
                {
                    canvas.transform.GetChild(i).transform.Translate(new Vector3(0, currentY - lastY, 0));
                }
            }
            // The new position is sampled after moving, so each step applies the delta recorded
            // during the step before.
            lastY = currentY;
            CheckTouch2(Input.mousePosition);
        }
    }

    public void CheckTouch1(Vector3 pos)
    {
        var p = Camera.main.ScreenToWorldPoint(pos);
        hit = Physics2D.OverlapPoint(new Vector2(p.x, p.y));
        if (hit != null && hit.gameObject == this.gameObject)
        {
            lastY = p.y;
            currentY = p.y;
            touched = true;
        }
    }

    public void CheckTouch2(Vector3 pos)
    {
        var p = Camera.main.ScreenToWorldPoint(pos);
        currentY = p.y;
    }
}
