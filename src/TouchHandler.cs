using UnityEngine;
using UnityEngine.SceneManagement;

public class TouchHandler : MonoBehaviour
{
    public GameObject touchDot;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // One dot is spawned per release, anywhere on screen.
        if (Input.GetMouseButtonUp(0))  // Finger up
        { 
            CheckTouch(Input.mousePosition);
        }
    }

    private void CheckTouch(Vector3 pos)
    {
        // z = 0.1 puts the dot at a fixed depth instead of the camera's z from ScreenToWorldPoint.
        Instantiate(touchDot, new Vector3(Camera.main.ScreenToWorldPoint(pos).x, Camera.main.ScreenToWorldPoint(pos).y, 0.1f), Quaternion.identity);
    }

}
