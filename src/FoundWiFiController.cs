/*
 * Spawns one of two prefabs at y = 6 and slides it down to a fixed height through its
 * VerticalSlide component. The first prefab stops at 4.36 and the second at 3.24. Each call
 * creates a new copy and overwrites the stored reference.
 */
using UnityEngine;

public class FoundWiFiController : MonoBehaviour {

    public GameObject foundWiFi1, foundWiFi2;
    private GameObject instantiatedFoundWiFi1, instantiatedFoundWiFi2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InstantiateFoundWiFiOne()
    {
        instantiatedFoundWiFi1 = Instantiate(foundWiFi1, new Vector3(0, 6, 2), Quaternion.identity);
        // The target is set before Slide is called, so the slide starts with the right
        // destination.
        instantiatedFoundWiFi1.GetComponent<VerticalSlide>().SetTargetY(4.36f);
        instantiatedFoundWiFi1.GetComponent<VerticalSlide>().Slide();
    }

    public void InstantiateFoundWiFiTwo()
    {
        // Uses z = 4 where the first uses z = 2, so the two copies sit at different depths.
        instantiatedFoundWiFi2 = Instantiate(foundWiFi2, new Vector3(0, 6, 4), Quaternion.identity);
        instantiatedFoundWiFi2.GetComponent<VerticalSlide>().SetTargetY(3.24f);
        instantiatedFoundWiFi2.GetComponent<VerticalSlide>().Slide();
    }
}
