/*
 * Animates four Wifi wave sprites in a repeating cycle. StartWifiWaves hides all four, then a
 * chain of coroutines shows waves 1 to 4 half a second apart. Half a second after the fourth
 * appears, all four are hidden again, and after another half-second wait the cycle restarts. One
 * full cycle therefore lasts 2.5 seconds. The renderers and their starting colors are cached in
 * Start, which must run before StartWifiWaves. Only alpha is ever changed, so each wave keeps its
 * own RGB.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WiFiAnimationController : MonoBehaviour
{
    private GameObject wifiWave1;
    private GameObject wifiWave2;
    private GameObject wifiWave3;
    private GameObject wifiWave4;
    private Color wave1Color;
    private Color wave2Color;
    private Color wave3Color;
    private Color wave4Color;
    private SpriteRenderer waveRenderer1;
    private SpriteRenderer waveRenderer2;
    private SpriteRenderer waveRenderer3;
    private SpriteRenderer waveRenderer4;

    // Use this for initialization
    void Start()
    {
        // If a wave object is missing, Find returns null and the GetComponent calls below throw.
        wifiWave1 = GameObject.Find("Wifi Wave 1");
        wifiWave2 = GameObject.Find("Wifi Wave 2");
        wifiWave3 = GameObject.Find("Wifi Wave 3");
        wifiWave4 = GameObject.Find("Wifi Wave 4");
        waveRenderer1 = wifiWave1.GetComponent<SpriteRenderer>();
        waveRenderer2 = wifiWave2.GetComponent<SpriteRenderer>();
        waveRenderer3 = wifiWave3.GetComponent<SpriteRenderer>();
        waveRenderer4 = wifiWave4.GetComponent<SpriteRenderer>();
        wave1Color = waveRenderer1.color;
        wave2Color = waveRenderer2.color;
        wave3Color = waveRenderer3.color;
        wave4Color = waveRenderer4.color;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StartWifiWaves()
    {
        waveRenderer1.color = new Color(wave1Color.r, wave1Color.g, wave1Color.b, 0);
        waveRenderer2.color = new Color(wave2Color.r, wave2Color.g, wave2Color.b, 0);
        waveRenderer3.color = new Color(wave3Color.r, wave3Color.g, wave3Color.b, 0);
        waveRenderer4.color = new Color(wave4Color.r, wave4Color.g, wave4Color.b, 0);
        // Coroutines are started by name, and each one starts the next after its 0.5 s wait, so a
        // chain has only one step pending at a time.
        StartCoroutine("StartWifiWave1");
    }

    IEnumerator RestartWifiWaves()
    {
        // This pause keeps all waves hidden for 0.5 s between cycles.
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("StartWifiWave1");
    }

    IEnumerator StartWifiWave1()
    {
        waveRenderer1.color = new Color(wave1Color.r, wave1Color.g, wave1Color.b, 1);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("StartWifiWave2");
    }

    IEnumerator StartWifiWave2()
    {
        waveRenderer2.color = new Color(wave2Color.r, wave2Color.g, wave2Color.b, 1);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("StartWifiWave3");
    }

    IEnumerator StartWifiWave3()
    {
        waveRenderer3.color = new Color(wave3Color.r, wave3Color.g, wave3Color.b, 1);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("StartWifiWave4");
    }

    IEnumerator StartWifiWave4()
    {
        waveRenderer4.color = new Color(wave4Color.r, wave4Color.g, wave4Color.b, 1);
        yield return new WaitForSeconds(0.5f);
        // Wave 4 has now been visible for 0.5 s, so all four become transparent before the restart
        // delay.
        waveRenderer1.color = new Color(wave1Color.r, wave1Color.g, wave1Color.b, 0);
        waveRenderer2.color = new Color(wave2Color.r, wave2Color.g, wave2Color.b, 0);
        waveRenderer3.color = new Color(wave3Color.r, wave3Color.g, wave3Color.b, 0);
        waveRenderer4.color = new Color(wave4Color.r, wave4Color.g, wave4Color.b, 0);
        StartCoroutine("RestartWifiWaves");
    }
}
