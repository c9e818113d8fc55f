/*
 * On a mouse press over this digit's collider, reports a touch with the digit's y to its wheel's
 * NumberWheelSpinner.
 */
using UnityEngine;

public class LEDNumberPickerTouchHandler : MonoBehaviour
{
    private Collider2D hit;

    private bool numberTouched;

    private NumberWheelSpinner numberWheelSpinner;

    private LEDNumberInfoHolder ledNumberInfoHolder;
    private int wheelNumber;

    private void Start()
    {
        // The wheel is looked up by name from wheelNumber, so SetWheelNumber must be called before
        // Start runs; otherwise the default 0 selects "Number Wheel 0".
        numberWheelSpinner = GameObject.Find("Number Wheel " + wheelNumber).GetComponent<NumberWheelSpinner>();
        ledNumberInfoHolder = GetComponent<LEDNumberInfoHolder>();
    }

    // Update is called once per frame
    void Update()
    {
        //  If the mouse button goes down, check whether this number was touched
        if (Input.GetMouseButtonDown(0))
        {
            CheckTouch(Input.mousePosition);
        }
    }

    private void CheckTouch(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);

        hit = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

        // OverlapPoint returns a single collider at the point, so a touch counts only if that
        // collider belongs to this digit.
        if (hit != null && hit.gameObject == gameObject)
        {
            numberTouched = true;
            numberWheelSpinner.SetWheelTouched(true, gameObject.transform.position.y, wheelNumber);
        }
    }

    public void SetWheelNumber(int wheelNumber)
    {
        this.wheelNumber = wheelNumber;
    }

    private void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    }
}
