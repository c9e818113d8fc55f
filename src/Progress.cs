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
        // Fills the bar over 55 seconds. Only .Seconds, which wraps at 60, is used and not
        // TotalSeconds, so after one minute the fill restarts from 0, e.g. at 61 s the fill is
        // about 0.018.
        GameObject.Find("Foreground").GetComponent<Image>().fillAmount = (float) ((System.DateTime.Now.Subtract(startTime).Seconds * 1000) + (System.DateTime.Now.Subtract(startTime).Milliseconds)) / 55000f;
    }
}
