/*
 * Fades this sprite's alpha up or down by 0.04 per physics tick, and can destroy the object once
 * it has faded out. Darken and Lighten switch modes and cancel each other, and FixedUpdate applies
 * one step per tick until a limit is reached. An object named "Update Controller Shade(Clone)"
 * also steps each child sprite or text mesh by the same amount, and darkens to full opacity
 * instead of 0.75.
 */
using UnityEngine;

public class DarkenShadeController : MonoBehaviour {

    bool darken, lighten, destroy;

    SpriteRenderer spriteRenderer;

    /// <summary>
    /// Holds the current color and is rewritten after every step, so each step builds on the last
    /// one rather than on the starting value.
    /// </summary>
    Color oldColor;

	// Use this for initialization
	void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();

        oldColor = spriteRenderer.color;
	}
	
	/// <summary>
	/// Running in FixedUpdate ties the fade speed to the fixed timestep rather than to the frame
	/// rate.
	/// </summary>
	void FixedUpdate () {
        if (darken)
        {
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a + 0.04f);

            oldColor = spriteRenderer.color;

            if (name == "Update Controller Shade(Clone)")
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
                    {
                        SpriteRenderer tempSprite = transform.GetChild(i).GetComponent<SpriteRenderer>();

                        Color tempColor = tempSprite.color;

                        tempSprite.color = new Color(tempColor.r, tempColor.g, tempColor.b, tempColor.a + 0.04f);
                    }
                    else if (transform.GetChild(i).GetComponent<TextMesh>() != null)
                    {
                        transform.GetChild(i).GetComponent<TextMesh>().color = new Color(transform.GetChild(i).GetComponent<TextMesh>().color.r,
                            transform.GetChild(i).GetComponent<TextMesh>().color.g, transform.GetChild(i).GetComponent<TextMesh>().color.b, 
                            transform.GetChild(i).GetComponent<TextMesh>().color.a + 0.04f);
                    }
                }
            }

            // From alpha 0, a plain shade takes 19 steps to pass 0.75 (0.04 × 19 = 0.76) and
            // settles there, while the update controller shade takes about 25 steps to reach 1.
            if (name != "Update Controller Shade(Clone)" && oldColor.a >= 0.75f)
            {
                darken = false;
            }
            else if (name == "Update Controller Shade(Clone)" && oldColor.a >= 1f)
            {
                darken = false;
            }
        }
        else if (lighten)
        {
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a - 0.04f);

            oldColor = spriteRenderer.color;

            if (name == "Update Controller Shade(Clone)")
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
                    {
                        SpriteRenderer tempSprite = transform.GetChild(i).GetComponent<SpriteRenderer>();

                        Color tempColor = tempSprite.color;

                        tempSprite.color = new Color(tempColor.r, tempColor.g, tempColor.b, tempColor.a - 0.04f);
                    }
                    else if (transform.GetChild(i).GetComponent<TextMesh>() != null)
                    {
                        transform.GetChild(i).GetComponent<TextMesh>().color = new Color(transform.GetChild(i).GetComponent<TextMesh>().color.r,
                            transform.GetChild(i).GetComponent<TextMesh>().color.g, transform.GetChild(i).GetComponent<TextMesh>().color.b,
                            transform.GetChild(i).GetComponent<TextMesh>().color.a - 0.04f);
                    }
                }
            }

            // Only this sprite's alpha decides when fading stops; children are stepped alongside
            // it but never tested.
            if (oldColor.a <= 0f)
            {
                lighten = false;
                if (destroy)
                    Destroy(gameObject);
            }
        }
    }

    public void Darken()
    {
        lighten = false;
        darken = true;
    }

    /// <summary>
    /// The flag is only read when the fade reaches zero, so the last call before then decides
    /// whether the object is removed.
    /// </summary>
    public void Lighten(bool destroy)
    {
        this.destroy = destroy;
        darken = false;
        lighten = true;
    }
}
