using UnityEngine;
using UnityEngine.UI;
using System;

public class Progress : MonoBehaviour {

    private Image foregroundImage;

    private DateTime startTime;

    // Use this for initialization
    void Start() {
        GameObject.Find("Foreground").GetComponent<Image>().fillAmount = 0f;
        startTime = System.DateTime.Now;
    }

    // Update is called once per frame
    void Update() {
        // Fills the bar over 55 seconds; after that it stays full, as Image keeps the fill amount
        // at most 1.
        GameObject.Find("Foreground").GetComponent<Image>().fillAmount = (float) System.DateTime.Now.Subtract(startTime).TotalMilliseconds / 55000f;
    }
}
