/*
 * Eases an LED object toward a horizontal or vertical target, snaps it there, and can destroy it
 * on arrival. Callers pick the motion with SetTargetX, SetTargetY, Destroy or DestroyVertical.
 * Each of these stores a target and speed and raises a flag that FixedUpdate reads on every
 * physics step. When a horizontal slide ends, the plus sign clone is reparented while neither the
 * scheduler nor the add-timer screen is up. If this is the current LED and is not being destroyed,
 * CustomLEDScreenHandler is told the LEDs are in place.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CustomLEDController : MonoBehaviour {

    private float targetX, speed;
    private float red, green, blue;
    private float targetY;
    /// <summary>
    /// slide and verticalSlide pick which motion FixedUpdate runs; destroy makes the object remove
    /// itself once its target is reached.
    /// </summary>
    private bool slide, destroy, active, currentLED, isOn, verticalSlide;
    private int ledNumber, layerNumber;

    void Start () {
        active = true;
	}
	
    void FixedUpdate()
    {
        if (slide)
        {
            // The step is proportional to the distance left, so motion slows near the target:
            // distance 2, speed 5 and deltaTime 0.02 move 0.2 this step.
            transform.Translate((new Vector3((targetX - transform.position.x) * Time.deltaTime * speed, 0, 0)));
            // Easing alone only approaches the target, so within 0.01 the slide ends and the
            // position is set exactly below.
            if (Mathf.Abs(targetX - transform.position.x) < 0.01f)
            {
                if (name == "Plus Sign(Clone)" && !GameObject.Find("Screen Instantiator").GetComponent<SchedulerScreenHandler>().ScreenInstantiated
                    && !GameObject.Find("Screen Instantiator").GetComponent<AddNewTimerScreenHandler>().ScreenInstantiated)
                {
                    transform.parent = GameObject.Find("Plus Sign Background").transform;
                }
                // Only the LED currently marked as current reports arrival, and only when it is
                // staying.
                if (currentLED && !destroy)
                {
                    GameObject.Find("Screen Instantiator").GetComponent<CustomLEDScreenHandler>().SetLEDsInPlace();
                }
                if (destroy)
                {
                    // Unity's Destroy takes effect after the current frame, so the snap and flag
                    // reset below still run.
                    Destroy(gameObject);
                }
                transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
                slide = false;
            }
        }
        else if (verticalSlide)
        {
            // Only reached while no horizontal slide is active, so a horizontal slide always takes
            // priority.
            transform.Translate((new Vector3(0, (targetY - transform.position.y) * Time.deltaTime * speed, 0)));
            if (Mathf.Abs(targetY - transform.position.y) < 0.01f)
            {
                if (destroy)
                {
                    Destroy(gameObject);
                }
                transform.position = new Vector3(transform.position.x, targetY, transform.position.z);
                verticalSlide = false;
            }
        }
    }

    public void SetTargetY(float targetY, float speed)
    {
        this.targetY = targetY;
        this.speed = speed;
        verticalSlide = true;
    }

    public void SetLayerNumber(int layerNumber)
    {
        this.layerNumber = layerNumber;
    }

    public int GetLayerNumber()
    {
        return this.layerNumber;
    }

    public int GetLEDNumber()
    {
        return this.ledNumber;
    }
    public void SetLEDNumber(int ledNumber)
    {
        this.ledNumber = ledNumber;
    }

    public void SetIsOn()
    {
        this.isOn = true;
    }

    public bool IsOn()
    {
        return this.isOn;
    }

    public bool GetDestroyed()
    {
        return this.destroy;
    }

    public void SetBlueprintValues(float red, float green, float blue, int ledNumber, bool currentLED)
    {
        this.red = red;
        this.green = green;
        this.blue = blue;
        this.ledNumber = ledNumber;
        this.currentLED = currentLED;
    }

    /// <summary>
    /// Clearing destroy lets a new horizontal target cancel a pending slide-and-destroy.
    /// </summary>
    public void SetTargetX(float targetX, float speed)
    {
        this.destroy = false;
        this.targetX = targetX;
        this.speed = speed;
        this.slide = true;
    }

    public void DestroyVertical(float targetY, float speed)
    {
        this.targetY = targetY;
        this.speed = speed;
        this.destroy = true;
        this.verticalSlide = true;
    }

    /// <summary>
    /// Does not destroy at once: it slides to targetX first, and FixedUpdate removes the object on
    /// arrival.
    /// </summary>
    public void Destroy(float targetX, float speed)
    {
        this.targetX = targetX;
        this.speed = speed;
        this.destroy = true;
        this.slide = true;
    }
}
