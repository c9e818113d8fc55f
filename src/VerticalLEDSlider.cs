/*
 * Eases an LED down or up to a target height and then sets up its lighting. On arrival it moves
 * AlternateCustomScreenInstantiator's transform to (x, targetY, z). It adds a child point light
 * coloured from CalculateColor and moves the plus sign, its first child, the reflective
 * background, this object and its direct children onto the LED's layer. Sliding lets
 * CustomLEDIdentification hold off the background change while this runs.
 */
using UnityEngine;

public class VerticalLEDSlider : MonoBehaviour {

    [SerializeField]
    private GameObject pointLight;
    private GameObject instantiatedPointLight, reflectiveBackground, plusSignButton;
    private float targetY, speed;
    private bool slide;
    private int layerNumber;
    private CalculateColor calculateColor;
    private AlternateCustomScreenInstantiator alternateCustomScreenInstantiator;
    private MarchScreenHandler marchScreenHandler;

    // Use this for initialization
    void Start () {
        calculateColor = GameObject.Find("Color Selection Controller").GetComponent<CalculateColor>();
        reflectiveBackground = GameObject.Find("Reflective Background");
        plusSignButton = GameObject.Find("Plus Sign Button");
        alternateCustomScreenInstantiator = GameObject.Find("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator>();
        marchScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<MarchScreenHandler>();
    }
	
	// Update is called once per frame
	void Update () {
        if (slide)
        {
            // The step is proportional to the distance left, so the slide slows as it nears
            // targetY.
            transform.Translate((new Vector3(0, (targetY - transform.position.y) * Time.deltaTime * speed, 0)));
            if (Mathf.Abs(targetY - transform.position.y) < 0.01f)
            {
                slide = false;
                alternateCustomScreenInstantiator.transform.position = new Vector3(transform.position.x, targetY, transform.position.z);
                // z = -0.1 places the light in front of the LED plane.
                instantiatedPointLight = Instantiate(pointLight, new Vector3(transform.position.x, transform.position.y, -0.1f), Quaternion.identity);
                instantiatedPointLight.transform.parent = transform;
                instantiatedPointLight.GetComponent<Light>().color = new Color(calculateColor.GetRedColorValue(), calculateColor.GetGreenColorValue(), calculateColor.GetBlueColorValue());
                // The light affects the LED's layer and, after the increment, the Default layer:
                // layer 9 gives 512 + 1 = 513. For layer 0, the result is 2, which selects layer
                // 1.
                instantiatedPointLight.GetComponent<Light>().cullingMask = 1 << layerNumber;
                instantiatedPointLight.GetComponent<Light>().cullingMask++;
                plusSignButton.layer = layerNumber;
                plusSignButton.transform.GetChild(0).gameObject.layer = layerNumber;
                reflectiveBackground.layer = layerNumber;
                gameObject.layer = layerNumber;
				if (alternateCustomScreenInstantiator.ScreenInstantiated()) {
					alternateCustomScreenInstantiator.ChangeCustomTextLayer ();
				}
                // Only direct children change layer, including the point light just parented;
                // deeper descendants keep theirs.
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.layer = layerNumber;
                }
            }
        }
    }

    public bool Sliding()
    {
        return this.slide;
    }

    /// <summary>
    /// layerNumber is used for the light mask and object layers on arrival, so it should be a valid
    /// Unity layer from 0 to 31.
    /// </summary>
    public void SetTargetY(float targetY, float speed, int layerNumber)
    {
        this.targetY = targetY;
        this.speed = speed;
        this.layerNumber = layerNumber;
        this.slide = true;
    }
}
