/*
 * Slides this object back and forth between two x positions once StartMovement supplies them.
 * After three seconds it fades out the shade and closes the pattern-saved banner.
 */
using UnityEngine;
using System.Collections;

public class MoveLeftAndRight : MonoBehaviour {

    float left, right, speed;

    bool slideLeft, slideRight;

    void Start()
    {
        StartCoroutine("EndLife");
    }

    // Update is called once per frame
    void Update () {

        if (slideLeft)
        {
            // Each frame covers a fraction of the remaining gap, so the motion eases in: with a
            // gap of 2, speed 5 and a 0.02 s frame, the step is 0.2.
            transform.Translate(new Vector3((left - transform.position.x) * Time.deltaTime 
                * speed, 0, 0));

            // A 0.1 tolerance is used because the easing step shrinks toward zero and the position
            // would not land exactly on the end.
            if (Mathf.Abs(left - transform.position.x) < 0.1f)
            {
                slideLeft = false;
                slideRight = true;
            }
        }
        else if (slideRight)
        {
            transform.Translate(new Vector3((right - transform.position.x) * Time.deltaTime 
                * speed, 0, 0));

            if (Mathf.Abs(right - transform.position.x) < 0.1f)
            {
                slideRight = false;
                slideLeft = true;
            }
        }
	}

    public void StartMovement(float left, float right, float speed)
    {
        this.speed = speed;
        this.left = left;
        this.right = right;
        slideRight = true;
    }

    IEnumerator EndLife()
    {
        yield return new WaitForSeconds(3f);

        GameObject.Find("Shade(Clone)").GetComponent<DarkenShadeController>().Lighten(true);
        GameObject.Find("Pattern Saved Banner(Clone)").GetComponent<CustomLEDController>().Destroy(10f, 7f);
        
    }
}
