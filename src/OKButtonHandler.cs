/*
 * A tap on OK removes the cloned Wifi-change canvas through its CustomLEDController, starts the
 * cached WifiConnector listening for a broadcast, then sets each connecting-text letter moving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OKButtonHandler : MonoBehaviour
{
    [SerializeField] GameObject pressedOKButton;
    [SerializeField] GameObject canvas;
    private GameObject instantiatedPressedOKButton;
    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    private WifiConnector wifiConnector;

    // Use this for initialization
    void Start()
    {
        wifiConnector = GameObject.Find("Wifi Connector").GetComponent<WifiConnector>();
    }

    // A Single tap
    public void okTouched()
    {
        GameObject.Find("Change Wifi Canvas(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);
        wifiConnector.ListenToBroadcast();
        // Covers "Connecting Text 1" to "Connecting Text 13"; if any one is missing, Find returns
        // null and the call throws.
        for (int i = 1; i < 14; i++)
        {
            GameObject.Find("Connecting Text " + i).GetComponent<ConnectingTextMovementController>().MoveLetters();
        }
    }
}
