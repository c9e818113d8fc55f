/*
 * Fades this sprite out after Destroy is called, lowering alpha by 0.02 each frame. From alpha 1,
 * this takes 50 frames. At alpha 0.5 (frame 25) the scanning text is told once to instantiate its
 * ellipsis. At alpha 0 the object is moved 10 units right rather than destroyed.
 */
using UnityEngine;

public class FadeAndDestroy : MonoBehaviour {

    bool fade, ellipsisSet;

    private Color oldColor;
    private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;
	}
	
	// Update is called once per frame
	void Update () {
	    if (fade)
        {
            // The step is per frame, not per second, so fade time depends on frame rate.
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a - 0.02f);
            oldColor = spriteRenderer.color;
            if (!ellipsisSet && oldColor.a <= 0.5f)
            {
                ellipsisSet = true;
                // Needs a "Scanning Text(Clone)" object with ScanningTextController while the fade
                // passes half alpha.
                GameObject.Find("Scanning Text(Clone)").GetComponent<ScanningTextController>().InstantiateEllipsis();
            }
            if (oldColor.a <= 0f)
            {
                fade = false;
                // Moving the object aside is the end of the fade; the object itself stays in the
                // scene.
                transform.Translate(new Vector3(10, 0, 0));
            }
        }
	}

    public void Destroy()
    {
        fade = true;
    }

    public void Destroy(GameObject instantiationObject)
    {
        // Places the given prefab at this position, 0.01 further along z, then starts the fade.
        Instantiate(instantiationObject, new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.01f), Quaternion.identity);
        fade = true;
    }
}
