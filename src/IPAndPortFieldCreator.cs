using UnityEngine;

/// <summary>
/// Draws the address and port text fields with immediate-mode GUI while enabled, and pushes their
/// values to the UDP sender.
/// </summary>
public class IPAndPortFieldCreator : MonoBehaviour {

	bool createFields;
	private string ipAddress, port;
	private GUIStyle guiStyle;
	private float xDivisionFactor = 3.64f;
	private float yDivisionFactor1 = 2.4f;
	private float horizontalStretchFactor = 2.15f;
	private float verticalStretchFactor = 17.41f;
	private float yDivisionFactor2 = 1.86f;

	// Use this for initialization
	void Start () {
		ipAddress = string.Empty;
		port = string.Empty;
		guiStyle = new GUIStyle();
		// Font scales with screen height, e.g. a 1750-pixel-high screen gives size 50.
		guiStyle.fontSize = Camera.main.pixelHeight/35;
		guiStyle.clipping = TextClipping.Clip;
	}

	/// <summary>
	/// Raises the GU event.
	/// </summary>
	void OnGUI() {
		if(createFields) {
			// Positions are fractions of the camera's pixel size, so fields keep their layout
			// across resolutions.
			ipAddress = GUI.TextField(new Rect(Camera.main.pixelWidth / xDivisionFactor,  Camera.main.pixelHeight / yDivisionFactor1,  Camera.main.pixelWidth / horizontalStretchFactor,  Camera.main.pixelHeight / verticalStretchFactor), ipAddress, guiStyle);
			port = GUI.TextField(new Rect(Camera.main.pixelWidth / xDivisionFactor,  Camera.main.pixelHeight / yDivisionFactor2,  Camera.main.pixelWidth / horizontalStretchFactor,  Camera.main.pixelHeight / verticalStretchFactor), port, guiStyle);
		}
	}

	/// <summary>
	/// Creates the fields.
	/// </summary>
	public void CreateFields() {
		createFields = true;
	}

	/// <summary>
	/// Sends the new IPand port numbers.
	/// </summary>
	public void SendNewIPandPortNumbers () {
		// The address must be non-empty and the port a number, else neither is changed.
		int portNumber;
		if(ipAddress != string.Empty && int.TryParse(port, out portNumber)) {
			GameObject.Find("HTTP Request Handler").GetComponent<UDPSender>().SetIPAddress(ipAddress);
			GameObject.Find("HTTP Request Handler").GetComponent<UDPSender>().SetPortNumber(portNumber);
		} 
	}

	/// <summary>
	/// Turns the off fields.
	/// </summary>
	public void TurnOffFields() {
		createFields = false;
	}
}
