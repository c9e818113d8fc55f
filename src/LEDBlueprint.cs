/*
 * Plain data object, not a component, that holds one LED's colour channels, number, on state and
 * layer. The constructor looks up UDPSender on "HTTP Request Handler", so it must run while that
 * object exists. SendUDPColorMessage uses its arguments rather than the stored fields. It turns 0
 * to 1 channels into 0 to 255 by truncation, so 0.5 becomes 127.
 */
using UnityEngine;

public class LEDBlueprint {

    private float red, green, blue;
    private bool ledOn;
    private int ledNumber, layerNumber;
    private UDPSender udpSender;

    public LEDBlueprint(float red, float green, float blue, int ledNumber, bool ledOn)
    {
        this.red = red;
        this.green = green;
        this.blue = blue;
        this.ledOn = ledOn;
        this.ledNumber = ledNumber;
        udpSender = GameObject.Find("HTTP Request Handler").GetComponent<UDPSender>();
    }

    public void SetNewColor(float red, float green, float blue)
    {
        this.red = red;
        this.green = green;
        this.blue = blue;
    }

    public void SendUDPColorMessage(int lightNumber, Color color)
    {
        // The same datagram goes out 30 times per call, because UDP itself neither acknowledges
        // nor retries.
        for (int i = 0; i < 30; i++)
        {
            udpSender.SendCustomLightString(lightNumber, (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255));
        }
    }

    public void SetLayerNumber(int layerNumber)
    {
        this.layerNumber = layerNumber;
    }

    public int GetLayerNumber()
    {
        return this.layerNumber;
    }

    public float GetRed()
    {
        return this.red;
    }

    public float GetGreen()
    {
        return this.green;
    }

    public float GetBlue()
    {
        return this.blue;
    }

    public bool LedOn()
    {
        return this.ledOn;
    }

    public int GetLEDNumber()
    {
        return this.ledNumber;
    }

}
