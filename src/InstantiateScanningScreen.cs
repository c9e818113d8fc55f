/*
 * Builds the scanning screen at start-up. Pixel positions are turned into world points 10 units
 * from the main camera. The slide menu icon goes near the top-left, the solid top border is
 * centred just above the top edge, and the scan button goes at the world origin.
 */
using UnityEngine;

public class InstantiateScanningScreen : MonoBehaviour {

    public GameObject topBorder, slideMenuIcon, scanButton, scanningText, solidTopBorder;

	// Use this for initialization
	void Start () {
        // pixelWidth and pixelHeight are ints, so these divisions truncate: on a 1080 by 1920
        // screen the icon sits at pixel (54, 1847).
        Instantiate(slideMenuIcon, Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth/20, 
            Camera.main.pixelHeight - Camera.main.pixelHeight/26, 10)), Quaternion.identity);
        Instantiate(solidTopBorder, Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth / 2, 
            Camera.main.pixelHeight + Camera.main.pixelHeight / 20, 10)), Quaternion.identity);
        Instantiate(scanButton, new Vector3(0, 0, 0), Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
