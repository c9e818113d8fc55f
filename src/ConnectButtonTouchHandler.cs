using UnityEngine;
using UnityEngine.SceneManagement;

public class ConnectButtonTouchHandler : MonoBehaviour
{
    public UnityEngine.UI.InputField nameInput;
    public UnityEngine.UI.InputField pwInput;

    /// <summary>
    /// Sends the entered network name and password as one "wifi&amp;name&amp;password" string. An
    /// "&amp;" inside either field would change how that string splits.
    /// </summary>
    public void connectTouched()
    {
        string name = nameInput.text;
        string pw = pwInput.text;

        // A specific name and password pair turns on debug mode and loads the connected scene. The
        // scene load takes effect later, so the lines below still run.
        if (name == "test mode" && pw == "Debug4470")
        {
            PlayerPrefs.SetString("debugMode", "true");
            SceneManager.LoadScene("Connected Scene");
        }

		GameObject.Find("Tutorial2 Canvas(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);

        // The fields are joined with "&" as they are, so a name that holds an "&" cannot be told from
        // the password at the controller.
        GameObject.Find("Wifi Connector").GetComponent<WifiConnector>().Connect("wifi&" + name + "&" + pw);
    }
}
