/*
 * Eases this object along x toward a target set by Slide, and removes it once it is near the
 * target if Destroy was called first.
 */
using UnityEngine;

public class LEDSlider : MonoBehaviour
{
    private bool slide, destroy;
    private float targetX;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (slide)
        {
            // Moves 5 × deltaTime of the remaining gap each frame; for example, 4 units away at
            // 0.02 s per frame it moves 0.4.
            transform.Translate(new Vector3((targetX - transform.position.x) * Time.deltaTime * 5, 0, 0));

            if (destroy && Mathf.Abs(targetX - transform.position.x) < 1)
            {
                Destroy(gameObject);
            }
            else if (!destroy && Mathf.Abs(targetX - transform.position.x) < 0.001f)
            {
                slide = false;
                transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
            }
        }
    }

    public void Slide(float targetX)
    {
        this.targetX = targetX;
        slide = true;
    }

    public void Destroy()
    {
        destroy = true;
    }
}
