/*
 * Fades a sprite out by lowering its alpha by 0.05 every frame, and destroys the object once alpha
 * reaches zero, which takes about 20 frames from full opacity.
 */
using UnityEngine;

public class TouchDotController : MonoBehaviour
{
    private Color oldColor;
    private SpriteRenderer spriteRenderer;

    // Use this for initialization
    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;
    }

    // Update is called once per frame
    void Update()
    {
        spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a - 0.05f);
        oldColor = spriteRenderer.color;
        if (oldColor.a <= 0)
        {
            Destroy(gameObject);
        }
    }
}
