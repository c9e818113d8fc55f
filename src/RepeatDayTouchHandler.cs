/*
 * Makes an object a toggle for one repeat day. A release over it after a press on it adds a
 * checkmark child, or removes the existing one, and writes "true" or "false" for that day to
 * PlayerPrefs. The existence of the checkmark is the only on/off state, and SetCurrentOnOffState
 * rewrites PlayerPrefs from it. A press dims the sprite to alpha 0.6, dragging off disarms the
 * press and restores full alpha, and any armed release restores full alpha. The day that is
 * written comes from the GameObject name through a fixed table in SetPlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RepeatDayTouchHandler : MonoBehaviour, ButtonInterface
{
    [SerializeField]  GameObject checkmark;
    /// <summary>
    /// Null while off; after Destroy, Unity's overloaded equality makes it compare equal to null,
    /// so a later release creates a fresh checkmark.
    /// </summary>
    private GameObject instantiatedCheckmark;
    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    private bool touched;
    private SpriteRenderer spriteRenderer;
    private Color oldColor;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;
      

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0)) // first touch
        {
            CheckTouch1(Input.mousePosition);

        }
        else if (Input.GetMouseButton(0)) // held
        {
            CheckTouch2(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0)) // touch lifted
        {
            CheckTouch3(Input.mousePosition);
        }
    }

    public void CheckTouch1(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit1 != null && hit1.gameObject == gameObject)
        {
            touched = true;
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.6f);
        }
    }

    public void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        //if not touching, set touch again to false
        if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject))
        {
            // The guard writes the colour once when the pointer leaves rather than on every held
            // frame, and presses that began elsewhere leave the colour alone.
            if (touched)
            {
                touched = false;
                spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1.0f);
            }
        }
    }

    public void CheckTouch3(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        // if touch has been lifted after being initially pressed
        if (hit3 != null && hit3.gameObject == gameObject && touched)
        {
            if (instantiatedCheckmark == null)
            {
                instantiatedCheckmark = Instantiate(checkmark, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - .1f), Quaternion.identity);
                // Parenting makes the checkmark follow the button and be destroyed with it.
                instantiatedCheckmark.transform.parent = transform;
                SetPlayerPrefs(true);
            } else
            {
                SetPlayerPrefs(false);
                Destroy(instantiatedCheckmark);
            }
        
        }

        // Runs after the toggle check, so any armed release, whether or not it toggled, disarms
        // and restores full alpha.
        if (touched)
        {
            touched = false;
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);

        }
    }

    // Called from scheduler screen, saves the check mark's on/off state to player prefs
    public void SetCurrentOnOffState()
    {
        // PlayerPrefs is otherwise written only when a release toggles the checkmark, so this also
        // fills in keys for days that were never tapped.
        if (instantiatedCheckmark == null)
        {
            SetPlayerPrefs(false);
        } else
        {
            SetPlayerPrefs(true);
        }
    }

    /// <summary>
    /// Maps the GameObject name to a day key, and the names are not in weekday order: "LED
    /// Background" writes RepeatThursday and "LED Background (1)" writes RepeatWednesday. A name
    /// outside the seven cases writes nothing. Values are stored as the strings "true" and "false".
    /// </summary>
    private void SetPlayerPrefs(bool turnOn)
    {
        if (turnOn)
        {
            switch (name)
            {
                case "LED Background":
                    PlayerPrefs.SetString("RepeatThursday", "true");
                    break;
                case "LED Background (1)":
                    PlayerPrefs.SetString("RepeatWednesday", "true");
                    break;
                case "LED Background (2)":
                    PlayerPrefs.SetString("RepeatFriday", "true");
                    break;
                case "LED Background (3)":
                    PlayerPrefs.SetString("RepeatSaturday", "true");
                    break;
                case "LED Background (4)":
                    PlayerPrefs.SetString("RepeatTuesday", "true");
                    break;
                case "LED Background (5)":
                    PlayerPrefs.SetString("RepeatSunday", "true");
                    break;
                case "LED Background (6)":
                    PlayerPrefs.SetString("RepeatMonday", "true");
                    break;
            }
        }
        else // turn it off
        {
            // Same name-to-day table as the branch above, so the two switches must be changed
            // together.
            switch (name)
            {
                case "LED Background":
                    PlayerPrefs.SetString("RepeatThursday", "false");
                    break;
                case "LED Background (1)":
                    PlayerPrefs.SetString("RepeatWednesday", "false");
                    break;
                case "LED Background (2)":
                    PlayerPrefs.SetString("RepeatFriday", "false");
                    break;
                case "LED Background (3)":
                    PlayerPrefs.SetString("RepeatSaturday", "false");
                    break;
                case "LED Background (4)":
                    PlayerPrefs.SetString("RepeatTuesday", "false");
                    break;
                case "LED Background (5)":
                    PlayerPrefs.SetString("RepeatSunday", "false");
                    break;
                case "LED Background (6)":
                    PlayerPrefs.SetString("RepeatMonday", "false");
                    break;
            }
        }
    }

}
