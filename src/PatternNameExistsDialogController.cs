/*
 * Shows the "pattern name already exists" message by fading its two child sprites in, holding
 * them, then fading them out and destroying the dialog. Fading in starts on its own: FixedUpdate
 * adds 0.02 alpha per tick until the first child reaches 0.8, waits cooldown seconds, then
 * subtracts 0.03 per tick until the first child reaches zero.
 */
using UnityEngine;

public class PatternNameExistsDialogController : MonoBehaviour {

    bool darken, lighten, startTimer;

    GameObject child1, child2;

    SpriteRenderer spriteRenderer1, spriteRenderer2;

    Color oldColor1, oldColor2;

    float timestamp, cooldown = 2f;

	// Use this for initialization
	void Start () {
        darken = true;

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "Pattern Name Already Exists_1")
            {
                child1 = transform.GetChild(i).gameObject;
            }
            else if (transform.GetChild(i).name == "Pattern Name Already Exists_0")
            {
                child2 = transform.GetChild(i).gameObject;
            }
        }

        // Both named children must exist, but only the first one's alpha is tested against the
        // fade limits.
        spriteRenderer1 = child1.GetComponent<SpriteRenderer>();
        spriteRenderer2 = child2.GetComponent<SpriteRenderer>();

        oldColor1 = spriteRenderer1.color;
        oldColor2 = spriteRenderer2.color;
	}
	
	void FixedUpdate () {
        if (darken)
        {
            spriteRenderer1.color = new Color(oldColor1.r, oldColor1.g, oldColor1.b, oldColor1.a + 0.02f);
            spriteRenderer2.color = new Color(oldColor2.r, oldColor2.g, oldColor2.b, oldColor2.a + 0.02f);

            oldColor1 = spriteRenderer1.color;
            oldColor2 = spriteRenderer2.color;

            if (oldColor1.a >= 0.8f)
            {
                darken = false;
                timestamp = Time.time;
                startTimer = true;
            }
        }

        if (lighten)
        {
            spriteRenderer1.color = new Color(oldColor1.r, oldColor1.g, oldColor1.b, oldColor1.a - 0.03f);
            spriteRenderer2.color = new Color(oldColor2.r, oldColor2.g, oldColor2.b, oldColor2.a - 0.03f);

            oldColor1 = spriteRenderer1.color;
            oldColor2 = spriteRenderer2.color;

            if (oldColor1.a <= 0f)
            {
                lighten = false;
                Destroy(gameObject);
            }
        }

        // The timer is armed only when fading in finishes: from alpha 0 that takes about 40 ticks,
        // and after the 2 second hold, fading out from 0.8 takes about 27 ticks.
        if (startTimer && Time.time > timestamp + cooldown)
        {
            startTimer = false;
            lighten = true;
        }
    }

    /// <summary>
    /// Called during the fade-out, this turns the dialog back to fading in from its current alpha,
    /// and the hold timer is armed again once 0.8 is reached.
    /// </summary>
    public void Darken()
    {
        lighten = false;
        darken = true;
    }
}
