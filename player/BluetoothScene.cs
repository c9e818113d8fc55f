// "Bluetooth Scene": moving the controller to the home network. Built by the player as the scene file would hold it.
using UnityEngine;

public static partial class Scenes
{
	static void BuildBluetoothScene()
	{
		Obj("Main Camera", 0, 0, -10, null, typeof(Camera));
	}
}
