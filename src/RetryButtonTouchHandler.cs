using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RetryButtonTouchHandler : MonoBehaviour
{
    /// <summary>
    /// Called from a UI button event; reloads the Wi-Fi selection scene by name, which must be in
    /// the build settings.
    /// </summary>
    public void WifiSceneRetryTouched()
    {
        // go back to previous screen for now
        SceneManager.LoadScene("Wifi Selection Screen");

    }

    public void retryTouched()
    {
        // go back to previous screen for now
        SceneManager.LoadScene("Bluetooth Scene");
    }

}
