using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Eases a digit along x toward targetX, slowing as it nears it, and can destroy it on arrival.
/// </summary>
public class LEDNumberPickerController : MonoBehaviour
{
    //  The x value that the number wants to get to
    private float targetX;
    //  Percentage of how fast (or slow) the number moves
    private float speed;
    //  Used to check if the number actually needs to move
    private bool slide;
    //  If true, deletes the number
    private bool destroy;

    //  Sets the default movement speed
    void Start()
    {
        speed = 10;
    }

    // Update is called once per frame
    void Update()
    {
        if (slide)
        {
            // Moves a fraction of the remaining gap each frame, so the motion eases out and only
            // the snap below ends it.
            transform.Translate((targetX - transform.position.x) * Time.deltaTime * speed, 0, 0);

            if (Mathf.Abs(targetX - transform.position.x) < 0.01f)
            {
                // The object is destroyed at the end of the frame, so the snap below still runs
                // once.
                if (destroy)
                {
                    Destroy(gameObject);
                }

                slide = false;
                transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
            }
        }
    }

    //  Starts the Destroy boolean
    public void StartDestroy(float targetX, float speed)
    {
        this.speed = speed;
        destroy = true;
        slide = true;
        this.targetX = targetX;
    }

    //  Set targetX
    public void SetTargetX(float targetX)
    {
        this.targetX = targetX;
        // Starts the coroutine by name, and there the name picks the IEnumerator overload, not the
        // float overload.
        StartCoroutine("MoveToPosition");
    }

    //  Waits 0.5 seconds before beginning movement
    IEnumerator MoveToPosition()
    {
        yield return new WaitForSeconds(0.5f);

        slide = true;
    }

    //  Moves the number to the correct position
    public void MoveToPosition(float targetX)
    {
        this.targetX = targetX;
        slide = true;
    }
}
