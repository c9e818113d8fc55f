using UnityEngine;
using System.Collections;

public class NumberWheelSpinner : MonoBehaviour {

    /// <summary>
    /// Slot 0 is the top number, slot 1 the centred (selected) one, slot 2 the bottom; the spin
    /// code keeps them exactly 0.60 apart.
    /// </summary>
    private GameObject[] numberWheel = new GameObject[3];

    private bool destroy, centerNumbers, delayTargeting;

    private Vector3 wp;

    private float previousYPosition, initialY, finalY, movementDistance, destroyTarget, speed;

    private int wheelPosition, destructionCount;

    private bool wheelTouched;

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

    private IEnumerator coroutine;

	// Use this for initialization
	void Start () {

        speed = 10;

        destructionCount = 0;

        for (int count = 0; count < 3; count++)
        {
            // Slots start at y 3.60, 3.00 and 2.40, so the middle one sits on the y = 3 line the
            // alpha formula fades around.
            numberWheel[count] = Instantiate(GetCorrectStartingNumber(count), new Vector3(-10, 3.60f - count*0.60f, 0f), Quaternion.identity);
            Color tempColor = numberWheel[count].GetComponent<SpriteRenderer>().color;
            // Alpha is 1 at y = 3 and falls to 0 at 0.75 away; e.g. y 3.60 gives 1 - 0.6/0.75 =
            // 0.2.
            numberWheel[count].GetComponent<SpriteRenderer>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - (Mathf.Abs(3f - numberWheel[count].transform.position.y) / 0.75f));
            numberWheel[count].GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(GetWheelNumber());
        }

        // DelayTargeting must be called before Start runs, otherwise the 0.5 s wait is used.
        if (!delayTargeting)
        {
            StartCoroutine(coroutine = PositionNumbers(0.5f));
        }
        else
        {
            StartCoroutine(coroutine = PositionNumbers(1.5f));
        }
    }

    public void DelayTargeting()
    {
        delayTargeting = true;
    }


    private int GetWheelNumber()
    {
        // Any object name outside the four listed wheels maps to wheel 0.
        switch(this.name)
        {
            case "Number Wheel 0":
                return 0;
            case "Number Wheel 1":
                return 1;
            case "Number Wheel 2":
                return 2;
            case "Number Wheel 3":
                return 3;
        }

        return 0;
    }
	
	// Update is called once per frame
	void Update () {

        /* Checks if number wheel has been touched and is still held down to spin it */
        if (wheelTouched && Input.GetMouseButton(0))
        {
            wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // Moves the wheel by the finger's vertical change since the last frame, so the digits
            // follow the drag one to one.
            MoveNumberUpOrDown(wp.y, previousYPosition);

            previousYPosition = wp.y;
        }
        /* when finger is no longer on the number wheel, center the numbers using lerp */
        else if (wheelTouched == true)
        {
            Debug.Log("Wheel Touched False");
            wheelTouched = false;
            // Release is detected one frame after the button goes up; from then on Update hands
            // over to CenterNumbers until it clears this flag.
            centerNumbers = true;
        }
        else if (wheelTouched == false && centerNumbers)
        {
            CenterNumbers();
        }

        /* destroy the number wheel by sliding it away */
        if (destroy)
        {
            // The index keeps running after a Destroy in this loop, so the count check relies on
            // every number passing the threshold; destructionCount reaching 3 removes the wheel
            // itself.
            for (int count = 0; count < 3; count++)
            {
                // destroyTarget is both the direction and the scale of the step, so the motion
                // speeds up as the target gets farther from zero.
                numberWheel[count].transform.Translate(new Vector3(destroyTarget, 0, 0) * Time.deltaTime * speed);

                // Within 1 of the target or past it, as a long step may jump over that window.
                if (Mathf.Abs(numberWheel[count].transform.position.x - destroyTarget) < 1f || (numberWheel[count].transform.position.x - destroyTarget) * destroyTarget > 0)
                {
                    destructionCount++;
                    Destroy(numberWheel[count]);

                    if (destructionCount >= 3)
                        Destroy(gameObject);
                }
            }
        }
        
	}

    /* slides the three numbers of the wheel away and destroys them */
    public void StartDestroy(float destroyTarget, float speed)
    {
        this.speed = speed;
        this.destroyTarget = destroyTarget;
        destroy = true;
    }

    public void SetWheelTouched(bool wheelTouched, float previousYPosition, int wheelPosition)
    {
        this.wheelTouched = wheelTouched;
        this.previousYPosition = previousYPosition;
        this.wheelPosition = wheelPosition;
    }

    /* get the prefab for the number at the given starting position */
    private GameObject GetCorrectStartingNumber(int i)
    {
        // Only indices 0 to 2 are ever asked for, giving 1 on top, 0 in the middle and 9 below,
        // which starts the wheel on 0.
        if (i == 0)
            return one;
        else if (i == 1)
            return zero;
        else if (i == 2)
            return nine;
        else if (i == 3)
            return three;
        else if (i == 4)
            return four;
        else if (i == 5)
            return five;
        else if (i == 6)
            return six;
        else if (i == 7)
            return seven;
        else if (i == 8)
            return eight;
        else if (i == 9)
            return nine;

        return null;
    }

    /* positions the numbers after they have spawned */
    private IEnumerator PositionNumbers(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // The offset is chosen from the wheel's object name; an unlisted name keeps 0.75 like
        // wheel 0.
        float temp = 0.75f;

        switch (name)
        {
            case "Number Wheel 0":
                temp = 0.75f;
                break;
            case "Number Wheel 1":
                temp = 0.25f;
                break;
            case "Number Wheel 2":
                temp = -0.25f;
                break;
            case "Number Wheel 3":
                temp = -0.75f;
                break;
        }

        for (int count = 0; count < 3; count++)
        {
            numberWheel[count].GetComponent<LEDNumberPickerController>().MoveToPosition(temp);
        }
    }

    /* 
     * Figure out how much the number wheel will move in one frame, based off  
     * of the previous mouse position and the current mouse position
     */
    public void MoveNumberUpOrDown(float newYPosition, float previousYPosition) 
    {
        // Kept in the field so the release ease-out in the other overload continues at the last
        // drag speed.
        movementDistance = newYPosition - previousYPosition;

        initialY = numberWheel[1].transform.position.y;

        for (int count = 0; count < 3; count++)
        {
            numberWheel[count].transform.Translate(0, movementDistance, 0);

            Color tempColor = numberWheel[count].GetComponent<SpriteRenderer>().color;
            numberWheel[count].GetComponent<SpriteRenderer>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - (Mathf.Abs(3f - numberWheel[count].transform.position.y) / 0.75f));
        }

        finalY = numberWheel[1].transform.position.y;

        /* if the number has too low of an alpha (being too close to the sides), replace it with a new number on the other side */
        // Only the end the wheel moves toward is checked: the new number on the other side is
        // itself past the fade and must not be swapped straight back.
        if (movementDistance > 0f && numberWheel[0].GetComponent<SpriteRenderer>().color.a <= 0f)
        {
            GameObject temp = numberWheel[0];
            numberWheel[0] = numberWheel[1];
            numberWheel[1] = numberWheel[2];
            // Built from the new slot 1 so the new number sits 0.60 below it and is one less,
            // wrapping 0 to 9.
            numberWheel[2] = GetDecreasingNumber(numberWheel[1]);

            Destroy(temp);
        }
        else if (movementDistance < 0f && numberWheel[2].GetComponent<SpriteRenderer>().color.a <= 0f)
        {
            GameObject temp = numberWheel[2];
            numberWheel[2] = numberWheel[1];
            numberWheel[1] = numberWheel[0];
            // Built from the new slot 1 so the new number sits 0.60 above it and is one more,
            // wrapping 9 to 0.
            numberWheel[0] = GetIncreasingNumber(numberWheel[1]);

            Destroy(temp);
        }
    }


    /* MoveNumberUpOrDown function overloading so that when lerping up or down, that has a bit of gradual ease-out to it */
    public void MoveNumberUpOrDown(int wheelNumber)
    {
        // Each call keeps 95% of the last step, so a step of 0.1 falls below the 0.01 stop limit
        // in CenterNumbers after about 45 frames.
        movementDistance *= 0.95f;

        initialY = numberWheel[1].transform.position.y;

        for (int count = 0; count < 3; count++)
        {
            numberWheel[count].transform.Translate(0, movementDistance, 0);

            Color tempColor = numberWheel[count].GetComponent<SpriteRenderer>().color;
            numberWheel[count].GetComponent<SpriteRenderer>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - (Mathf.Abs(3f - numberWheel[count].transform.position.y) / 0.75f));
        }

        finalY = numberWheel[1].transform.position.y;

        /* if the number has too low of an alpha (being too close to the sides), replace it with a new number on the other side */
        if (movementDistance > 0f && numberWheel[0].GetComponent<SpriteRenderer>().color.a <= 0f)
        {
            GameObject temp = numberWheel[0];
            numberWheel[0] = numberWheel[1];
            numberWheel[1] = numberWheel[2];
            numberWheel[2] = GetDecreasingNumber(numberWheel[1]);

            Destroy(temp);
        }
        else if (movementDistance < 0f && numberWheel[2].GetComponent<SpriteRenderer>().color.a <= 0f)
        {
            GameObject temp = numberWheel[2];
            numberWheel[2] = numberWheel[1];
            numberWheel[1] = numberWheel[0];
            numberWheel[0] = GetIncreasingNumber(numberWheel[1]);

            Destroy(temp);
        }
    }

    /* 
     * Get the number that was previously spawned, then spawn the incremented correct number above,
     * continuing the circle 
     */
    private GameObject GetIncreasingNumber(GameObject previousNumber)
    {
        GameObject temp = null;

        // Matches the instance names Unity gives clones of the digit prefabs; a renamed prefab
        // leaves temp null and Instantiate then fails.
        switch (previousNumber.name)
        {
            case "Number of Lights 0(Clone)":
                temp = one;
                break;
            case "Number of Lights 1(Clone)":
                temp = two;
                break;
            case "Number of Lights 2(Clone)":
                temp = three;
                break;
            case "Number of Lights 3(Clone)":
                temp = four;
                break;
            case "Number of Lights 4(Clone)":
                temp = five;
                break;
            case "Number of Lights 5(Clone)":
                temp = six;
                break;
            case "Number of Lights 6(Clone)":
                temp = seven;
                break;
            case "Number of Lights 7(Clone)":
                temp = eight;
                break;
            case "Number of Lights 8(Clone)":
                temp = nine;
                break;
            case "Number of Lights 9(Clone)":
                temp = zero;
                break;
        }

        temp = Instantiate(temp, new Vector3(previousNumber.transform.position.x, previousNumber.transform.position.y + 0.60f, 
            previousNumber.transform.position.z), Quaternion.identity);
        Color tempColor = temp.GetComponent<SpriteRenderer>().color;
        temp.GetComponent<SpriteRenderer>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - (Mathf.Abs(3f - temp.transform.position.y) / 0.75f));
        temp.GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(GetWheelNumber());

        return temp;
    }

    /* 
     * Get the number that was previously spawned, then spawn the decremented correct number below,
     * continuing the circle
     */
    private GameObject GetDecreasingNumber(GameObject previousNumber)
    {
        GameObject temp = null;

        switch (previousNumber.name)
        {
            case "Number of Lights 0(Clone)":
                temp = nine;
                break;
            case "Number of Lights 1(Clone)":
                temp = zero;
                break;
            case "Number of Lights 2(Clone)":
                temp = one;
                break;
            case "Number of Lights 3(Clone)":
                temp = two;
                break;
            case "Number of Lights 4(Clone)":
                temp = three;
                break;
            case "Number of Lights 5(Clone)":
                temp = four;
                break;
            case "Number of Lights 6(Clone)":
                temp = five;
                break;
            case "Number of Lights 7(Clone)":
                temp = six;
                break;
            case "Number of Lights 8(Clone)":
                temp = seven;
                break;
            case "Number of Lights 9(Clone)":
                temp = eight;
                break;
        }

        temp = Instantiate(temp, new Vector3(previousNumber.transform.position.x, previousNumber.transform.position.y - 0.60f,
            previousNumber.transform.position.z), Quaternion.identity);
        Color tempColor = temp.GetComponent<SpriteRenderer>().color;
        temp.GetComponent<SpriteRenderer>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - (Mathf.Abs(3f - temp.transform.position.y) / 0.75f));
        temp.GetComponent<LEDNumberPickerTouchHandler>().SetWheelNumber(GetWheelNumber());
        return temp;
    }

    /* when player has released the number wheel, center the numbers with lerp */
    public void CenterNumbers()
    {
        // While the leftover momentum is above 0.01 world units per frame, the wheel keeps gliding
        // before it snaps.
        if (movementDistance > 0.01f || movementDistance < -0.01f)
        {
            SlowFirst();
        }
        else
        {
            for (int count = 0; count < 3; count++)
            {
                // Each slot moves 3 × deltaTime of its remaining gap every frame, easing into its
                // rest spot.
                numberWheel[count].transform.Translate(0, (3.60f - count*0.60f - numberWheel[count].transform.position.y) * Time.deltaTime 
                    * 3, 0);

                Color tempColor = numberWheel[count].GetComponent<SpriteRenderer>().color;
                numberWheel[count].GetComponent<SpriteRenderer>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - (Mathf.Abs(3f - numberWheel[count].transform.position.y) / 0.75f));

                // Once a slot is within 0.01 of its rest spot it snaps there; any slot doing so
                // ends centring for the whole wheel.
                if (Mathf.Abs(numberWheel[count].transform.position.y - (3.60f - count * 0.60f)) < 0.01f)
                {
                    numberWheel[count].transform.position = new Vector3(numberWheel[count].transform.position.x, 3.60f - count * 0.60f, numberWheel[count].transform.position.z);
                    centerNumbers = false;
                }
            }
            
        }
    }
    
    /* slow the wheel down first before centering the numbers */
    private void SlowFirst()
    {
        MoveNumberUpOrDown(wheelPosition);
    }

    /// <summary>
    /// Slot 1 is the number centred in the wheel, which is the chosen value.
    /// </summary>
    public GameObject GetCurrentNumber()
    {
        return numberWheel[1];
    }
}
