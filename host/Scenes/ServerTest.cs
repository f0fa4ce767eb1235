// The example player's ServerTest scene: the server test.
using UnityEngine;

public static partial class Scenes
{
	static void ServerTest()
	{
		Kit.KeptManagers();
		Kit.FillEmpty();
	}
}
