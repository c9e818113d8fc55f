/*
 * Stores a wheel index that other components set and read back.
 */
using UnityEngine;

public class LEDNumberInfoHolder : MonoBehaviour
{
    private int wheelNumber;
    
    public void SetWheelNumber(int wheelNumber)
    {
        this.wheelNumber = wheelNumber;
    }

    public int GetWheelNumber()
    {
        return wheelNumber;
    }
}
