// "Wifi Selection Screen": the first connection. Built by the player as the scene file would hold it.
using UnityEngine;

public static partial class Scenes
{
	static void BuildWifiSelectionScreen()
	{
		Obj("Main Camera", 0, 0, -10, null, typeof(Camera));
	}
}
