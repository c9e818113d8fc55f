using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the scanning animation and then reveals found controllers on a fixed timetable rather than
/// from any real scan result.
/// </summary>
public class ScanningTextController : MonoBehaviour {

	public GameObject redEllipsis;

	public GameObject greenEllipsis;

	public GameObject blueEllipsis;

	private GameObject instantiatedRedEllipsis;

	private GameObject instantiatedGreenEllipsis;

	private GameObject instantiatedBlueEllipsis;

	private FoundWiFiController foundWiFiController;


	// Use this for initialization
	void Start () {

		// Needs an object named "Screen Creator" carrying FoundWiFiController in the scene, or the
		// coroutines below fail on a null reference.
		foundWiFiController = GameObject.Find ("Screen Creator").GetComponent<FoundWiFiController> ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region Ellipsis stuff

	// instantiate the ellipsis for while searching for WiFi networks
	public void InstantiateEllipsis()
	{
		// The three dots share x and y and are stacked 0.1 apart on z so their draw order stays
		// fixed while they slide.
		instantiatedRedEllipsis = Instantiate (redEllipsis, new Vector3 (0.78f, -0.08f, 1f), Quaternion.identity);
		instantiatedGreenEllipsis = Instantiate (greenEllipsis, new Vector3 (.78f, -0.08f, 1.1f), Quaternion.identity);
		instantiatedBlueEllipsis = Instantiate (blueEllipsis, new Vector3 (.78f, -0.08f, 1.2f), Quaternion.identity);

		// set the target x locations
		instantiatedRedEllipsis.GetComponent<EllipsisDotController> ().SetTargetFadeAndSlide (0.9f, -0.08f);
		// Targets are spaced 0.12 apart: 0.9, 1.02, 1.14.
		instantiatedGreenEllipsis.GetComponent<EllipsisDotController> ().SetTargetFadeAndSlide (1.02f, -0.08f);
		instantiatedBlueEllipsis.GetComponent<EllipsisDotController> ().SetTargetFadeAndSlide (1.14f, -0.08f);

		// Calling this again starts a second timer chain and a second set of dots; nothing here
		// stops the first.
		StartCoroutine ("FindWiFi");

	}

	// wait some time before showing patterns as found
	IEnumerator FindWiFi()
	{
		// The first controller appears 4 seconds after the scan starts, the second 3 seconds after
		// that, so 7 seconds in all.
		yield return new WaitForSeconds (4f); 

		foundWiFiController.InstantiateFoundWiFiOne ();

		// wait some time before showing 2nd pattern as found
		StartCoroutine ("FindSecondWiFi");

	}

	// wait some time before showing 2nd pattern as found
	IEnumerator FindSecondWiFi()
	{
		yield return new WaitForSeconds (3f); 

		foundWiFiController.InstantiateFoundWiFiTwo ();
		
	}

	#endregion
}
