/*
 * Builds four vertical digit wheels of three sprites each, slides them onto the screen, and
 * scrolls the touched wheel with the pointer. Start instantiates the digits off screen at x -10,
 * and PositionNumbers moves them in half a second later. Once SetWheelTouched marks a wheel,
 * Update feeds each frame's change in pointer y to MoveNumberUpOrDown. After release the last
 * change decays as momentum, and CenterNumbers then eases the digits back into their slots. Every
 * move resets each digit's alpha from its distance to y 3, and a digit that fades out is destroyed
 * and replaced at the other end, so the wheel scrolls endlessly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightNumberController : MonoBehaviour
{
    [SerializeField]
    private GameObject zero;
    [SerializeField]
    private GameObject one;
    [SerializeField]
    private GameObject two;
    [SerializeField]
    private GameObject three;
    [SerializeField]
    private GameObject four;
    [SerializeField]
    private GameObject five;
    [SerializeField]
    private GameObject six;
    [SerializeField]
    private GameObject seven;
    [SerializeField]
    private GameObject eight;
    [SerializeField]
    private GameObject nine;

    /// <summary>
    /// Each wheel array is ordered top to bottom: index 0 is the slot at y 3.6, index 1 the fully
    /// shown centre slot at y 3.0, and index 2 the slot at y 2.4. Recycling keeps this order and
    /// the length of three.
    /// </summary>
    GameObject[] wheelZero = new GameObject[3];
    GameObject[] wheelOne = new GameObject[3];
    GameObject[] wheelTwo = new GameObject[3];
    GameObject[] wheelThree = new GameObject[3];

    /// <summary>
    /// Pointer world y from the previous drag frame; each drag step is the current y minus this.
    /// </summary>
    float previousYPosition;

    private float initialY;
    private float finalY;

    /// <summary>
    /// Last vertical step applied to a wheel. The drag and the momentum overload share it, so after
    /// release the wheel keeps going with the final drag step until CenterNumbers sees it shrink to
    /// 0.01 or less.
    /// </summary>
    private float movementDistance;
    /// <summary>
    /// Index 0 to 3 of the wheel being dragged or coasting. It keeps its last value after release,
    /// so momentum and centring act only on that wheel. It starts at 0.
    /// </summary>
    private int wheelPosition;
    private Vector3 wp;

    /// <summary>
    /// True from SetWheelTouched until the first frame in which the mouse button is no longer held.
    /// </summary>
    private bool wheelTouched;



    // Start is called before the first frame update
    void Start()
    {
        // Slot i gets y 3.6 - 0.6 i, so 3.6, 3.0 and 2.4. Alpha 1 - |3 - y| / 0.75 then gives 0.2,
        // 1 and 0.2, so the centre digit is opaque and its neighbours are faint.
        for (int i = 0; i < 3; i++)
        {
            wheelZero[i] = Instantiate(GetCorrectStartingNumber(i), new Vector3(-10, 3.6f - i * 0.6f, 0), Quaternion.identity);
            Color color = wheelZero[i].GetComponent<SpriteRenderer>().color;
            wheelZero[i].GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1 - (Mathf.Abs(3 - wheelZero[i].transform.position.y) / 0.75f));
            // The wheel number is set right after Instantiate, before the digit's own Start runs,
            // because that Start uses it to find its wheel.
            wheelZero[i].GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(0);

            wheelOne[i] = Instantiate(GetCorrectStartingNumber(i), new Vector3(-10, 3.6f - i * 0.6f, 0), Quaternion.identity);
            color = wheelOne[i].GetComponent<SpriteRenderer>().color;
            wheelOne[i].GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1 - (Mathf.Abs(3 - wheelOne[i].transform.position.y) / 0.75f));
            wheelOne[i].GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(1);

            wheelTwo[i] = Instantiate(GetCorrectStartingNumber(i), new Vector3(-10, 3.6f - i * 0.6f, 0), Quaternion.identity);
            color = wheelTwo[i].GetComponent<SpriteRenderer>().color;
            wheelTwo[i].GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1 - (Mathf.Abs(3 - wheelTwo[i].transform.position.y) / 0.75f));
            wheelTwo[i].GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(2);


            wheelThree[i] = Instantiate(GetCorrectStartingNumber(i), new Vector3(-10, 3.6f - i * 0.6f, 0), Quaternion.identity);
            color = wheelThree[i].GetComponent<SpriteRenderer>().color;
            wheelThree[i].GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1 - (Mathf.Abs(3 - wheelThree[i].transform.position.y) / 0.75f));
            wheelThree[i].GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(3);
        }
        // Running the slide as a coroutine lets the digits sit off screen for half a second before
        // they move.
        StartCoroutine("PositionNumbers");
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame the button is held, the wheel moves by how far the pointer moved in world y
        // since the last frame; a pointer going from 3.0 to 3.1 moves every digit up 0.1.
        if (wheelTouched && Input.GetMouseButton(0))
        {
            wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            MoveNumberUpOrDown(wheelPosition, wp.y, previousYPosition);
            previousYPosition = wp.y;
        } else if (wheelTouched)
        {
            // The release frame only clears the flag, so momentum and centring begin on the next
            // frame.
            Debug.Log("Wheel Touched False");
            wheelTouched = false;
        } else if (!wheelTouched)
        {
            // This runs on every frame without a touch, including before the first one. At that
            // point wheelPosition and movementDistance are both 0, so wheel zero is held in its
            // slots.
            CenterNumbers();
        }
    }

    /// <summary>
    /// Starts a drag on wheel wheelPosition; previousYPosition is the baseline that the first drag
    /// frame subtracts from the pointer y.
    /// </summary>
    public void SetWheelTouched(bool wheelTouched, float previousYPosition, int wheelPosition)
    {
        this.wheelTouched = wheelTouched;
        this.previousYPosition = previousYPosition;
        this.wheelPosition = wheelPosition;
    }



    /// <summary>
    /// Start passes only 0 to 2, which gives one, zero and nine from top to bottom. The centre then
    /// reads 0, with its successor above and its predecessor below, the same layout
    /// GetIncreasingNumber and GetDecreasingNumber build. Any i outside 0 to 9 returns null.
    /// </summary>
    private GameObject GetCorrectStartingNumber(int i)
    {
        switch (i)
        {
            case 0: return one;
            case 1: return zero;
            case 2: return nine;
            case 3: return three;
            case 4: return four;
            case 5: return five;
            case 6: return six;
            case 7: return seven;
            case 8: return eight;
            case 9: return nine;
        }
        return null;
    }

    IEnumerator PositionNumbers()
    {
        yield return new WaitForSeconds(0.5f);
        float temp = 0.75f;

        // The wheels end at x 0.75, 0.25, -0.25 and -0.75, so wheel zero is rightmost and the
        // columns are 0.5 apart. Only x is targeted, and the digits keep their y.
        for (int i = 0; i < 3; i++)
        {
            wheelZero[i].GetComponent<LEDNumberPickerController>().MoveToPosition(temp);
            wheelOne[i].GetComponent<LEDNumberPickerController>().MoveToPosition(temp - 0.5f);
            wheelTwo[i].GetComponent<LEDNumberPickerController>().MoveToPosition(temp - 1);
            wheelThree[i].GetComponent<LEDNumberPickerController>().MoveToPosition(temp - 1.5f);
        }
    }

    /// <summary>
    /// Maps a wheel index to its array; any index other than 0 to 3 gives null.
    /// </summary>
    private GameObject[] GetCurrentArray(int wheelNumber)
    {
        switch (wheelNumber)
        {
            case 0: return wheelZero;
            case 1: return wheelOne;
            case 2: return wheelTwo;
            case 3: return wheelThree;
        }
        return null;
    }

    /// <summary>
    /// Applies one drag step to every digit of a wheel and refreshes its alpha. For example, moving
    /// a wheel that reads 1, 0, 9 at 3.6, 3.0, 2.4 up by 0.15 puts the 1 at 3.75, where alpha
    /// reaches 0. The 1 is destroyed and an 8 is made at 1.95 below the 9, so the wheel holds 0, 9,
    /// 8, and centring later brings the 9 to the middle.
    /// </summary>
    public void MoveNumberUpOrDown(int wheelNumber, float newYPosition, float previousYPosition)
    {
        GameObject[] wheel = GetCurrentArray(wheelNumber);

        // The step is kept in the field rather than a local so the momentum overload can continue
        // from it after release.
        movementDistance = newYPosition - previousYPosition;
        initialY = wheel[1].transform.position.y;
        
        for (int i = 0; i < 3; i++)
        {
            wheel[i].transform.Translate(0, movementDistance, 0);

            Color color = wheel[i].GetComponent<SpriteRenderer>().color;

            wheel[i].GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1 - (Mathf.Abs(3 - wheel[i].transform.position.y) / 0.75f));
        }
        finalY = wheel[1].transform.position.y;

        // When the top digit fades to nothing on the way up the digits shift up one slot and a new
        // digit is made below the last one, so a wheel always holds three; the same on the way
        // down. The new digit is itself past the fade, so only the end moved toward is checked.
        if (movementDistance > 0 && wheel[0].GetComponent<SpriteRenderer>().color.a <= 0)
        {
            GameObject temp = wheel[0];
            wheel[0] = wheel[1];
            wheel[1] = wheel[2];
            // The new digit goes 0.6 below wheel[1], which after the shift is the former bottom
            // digit. It holds the next lower value, with 0 wrapping to 9.
            wheel[2] = GetDecreasingNumber(wheel[1]);
            wheel[2].GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(wheelNumber);
            Destroy(temp);
        } else if (movementDistance < 0 && wheel[2].GetComponent<SpriteRenderer>().color.a <= 0)
        {
            GameObject temp = wheel[2];
            wheel[2] = wheel[1];
            wheel[1] = wheel[0];
            // The new digit goes 0.6 above the new middle, which is the former top digit. It holds
            // the next higher value, with 9 wrapping to 0.
            wheel[0] = GetIncreasingNumber(wheel[1]);
            wheel[0].GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(wheelNumber);
            Destroy(temp);
        }
    }

    /// <summary>
    /// Momentum step, called through SlowFirst once per frame after release. Each call shrinks the
    /// last step by 5 per cent and moves the wheel by it, with the same fading and recycling as a
    /// drag. A last step of 0.2 falls to 0.01 or less after 59 calls, when CenterNumbers stops
    /// calling it. Because the decay is per frame, the wheel coasts for longer in time at lower
    /// frame rates.
    /// </summary>
    public void MoveNumberUpOrDown(int wheelNumber)
    {
        GameObject[] wheel = GetCurrentArray(wheelNumber);

        movementDistance *= 0.95f;
        initialY = wheel[1].transform.position.y;

        for (int i = 0; i < 3; i++)
        {
            wheel[i].transform.Translate(0, movementDistance, 0);

            Color color = wheel[i].GetComponent<SpriteRenderer>().color;

            wheel[i].GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1 - (Mathf.Abs(3 - wheel[i].transform.position.y) / 0.75f));
        }
        finalY = wheel[1].transform.position.y;

        if (movementDistance > 0 && wheel[0].GetComponent<SpriteRenderer>().color.a <= 0)
        {
            GameObject temp = wheel[0];
            wheel[0] = wheel[1];
            wheel[1] = wheel[2];
            wheel[2] = GetDecreasingNumber(wheel[1]);
            wheel[2].GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(wheelNumber);
            Destroy(temp);
        }
        else if (movementDistance < 0 && wheel[2].GetComponent<SpriteRenderer>().color.a <= 0)
        {
            GameObject temp = wheel[2];
            wheel[2] = wheel[1];
            wheel[1] = wheel[0];
            wheel[0] = GetIncreasingNumber(wheel[1]);
            wheel[0].GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(wheelNumber);
            Destroy(temp);
        }
    }

    /// <summary>
    /// Instantiates the digit one higher than previousNumber, 0.6 above it, with alpha taken from
    /// its new y. The match is on the object name, which relies on Unity naming instances after the
    /// prefab plus "(Clone)"; a name with no case leaves the prefab null when it reaches
    /// Instantiate.
    /// </summary>
    private GameObject GetIncreasingNumber(GameObject previousNumber)
    {
        GameObject newGameObject = null;
        switch (previousNumber.name)
        {
            case "Number of Lights 0(Clone)": newGameObject = one;
                break;
            case "Number of Lights 1(Clone)": newGameObject = two;
                break;
            case "Number of Lights 2(Clone)": newGameObject = three;
                break;
            case "Number of Lights 3(Clone)": newGameObject = four;
                break;
            case "Number of Lights 4(Clone)": newGameObject = five;
                break;
            case "Number of Lights 5(Clone)": newGameObject = six;
                break;
            case "Number of Lights 6(Clone)": newGameObject = seven;
                break;
            case "Number of Lights 7(Clone)": newGameObject = eight;
                break;
            case "Number of Lights 8(Clone)": newGameObject = nine;
                break;
            case "Number of Lights 9(Clone)": newGameObject = zero;
                break;
        }
        newGameObject = Instantiate(newGameObject, new Vector3(previousNumber.transform.position.x, previousNumber.transform.position.y + 0.6f, previousNumber.transform.position.z), Quaternion.identity);
        Color color = newGameObject.GetComponent<SpriteRenderer>().color;
        newGameObject.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1 - (Mathf.Abs(3 - newGameObject.transform.position.y) / 0.75f));
        return newGameObject;
    }

    /// <summary>
    /// Works like GetIncreasingNumber but picks the value one lower, with 0 wrapping to 9, and
    /// places it 0.6 below previousNumber.
    /// </summary>
    private GameObject GetDecreasingNumber(GameObject previousNumber)
    {
        GameObject newGameObject = null;
        switch (previousNumber.name)
        {
            case "Number of Lights 0(Clone)": newGameObject = nine;
                break;
            case "Number of Lights 1(Clone)": newGameObject = zero;
                break;
            case "Number of Lights 2(Clone)": newGameObject = one;
                break;
            case "Number of Lights 3(Clone)": newGameObject = two;
                break;
            case "Number of Lights 4(Clone)": newGameObject = three;
                break;
            case "Number of Lights 5(Clone)": newGameObject = four;
                break;
            case "Number of Lights 6(Clone)": newGameObject = five;
                break;
            case "Number of Lights 7(Clone)": newGameObject = six;
                break;
            case "Number of Lights 8(Clone)": newGameObject = seven;
                break;
            case "Number of Lights 9(Clone)": newGameObject = eight;
                break;
        }
        newGameObject = Instantiate(newGameObject, new Vector3(previousNumber.transform.position.x, previousNumber.transform.position.y - 0.6f, previousNumber.transform.position.z), Quaternion.identity);
        Color color = newGameObject.GetComponent<SpriteRenderer>().color;
        newGameObject.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1 - (Mathf.Abs(3 - newGameObject.transform.position.y) / 0.75f));
        return newGameObject;
    }

    public void CenterNumbers()
    {
        // While the step's size is above 0.01 the wheel coasts; once it is at or under 0.01, the
        // digits ease into their slots.
        if (movementDistance > 0.01f || movementDistance < -0.01f)
        {
            SlowFirst();
        } else
        {
            GameObject[] wheel = GetCurrentArray(wheelPosition);
            for (int i = 0; i < 3; i++)
            {
                // Each frame moves the digit 3 × deltaTime of the way to its slot y of 3.6 - 0.6
                // i. At 60 frames per second that is a twentieth of the gap, so a centre digit at
                // 3.2 first moves 0.01 toward 3.0. There is no final snap, so the digits approach
                // their slots without reaching an exact value.
                wheel[i].transform.Translate(0, (3.6f - i*0.6f - wheel[i].transform.position.y) * Time.deltaTime * 3, 0);

                Color color = wheel[i].GetComponent<SpriteRenderer>().color;

                wheel[i].GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1 - (Mathf.Abs(3 - wheel[i].transform.position.y) / 0.75f));
            }
        }
    }

    private void SlowFirst()
    {
        MoveNumberUpOrDown(wheelPosition);
    }
}
