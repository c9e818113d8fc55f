// "Connected Scene": the scene the app starts in. Built by the player as the scene file would hold it.
using UnityEngine;

public static partial class Scenes
{
	static void BuildConnectedScene()
	{
		Obj("Main Camera", 0, 0, -10, null, typeof(Camera));
	}
}
