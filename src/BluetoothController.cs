using System.IO.Ports;
using UnityEngine;

public class BluetoothController : MonoBehaviour {

  // serial port at 9600 baud, no parity bit, 8 data bits, and 1 stop bit
  SerialPort port  = new SerialPort("/dev/ttyAMA0", 9600, Parity.None, 8, StopBits.One);

  // Use this for initialization
  void Start () {

    // Open fails with an exception if the device is missing or busy.
    OpenSerialPort();

  }

  // This method simply opens up the port
  void OpenSerialPort() {
    port.Open();
  }

  // When called, this method writes the string to the serial port
  public void Write(string message) {
    // Writes go straight to the port; it must already be open.
    port.Write(message);
  }

  void OnApplicationQuit() {
    port.Close();
  }

}
