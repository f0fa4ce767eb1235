// The example player's ServerTest scene: the server test.
using UnityEngine;

public static partial class Scenes
{
	static void ServerTest()
	{
		Kit.KeptManagers();
		var test = Kit.Make<ServerTest>("ServerTest");
		test.debugingLabel = Kit.Make<UILabel>("debugingLabel", test.gameObject);
		Kit.FillEmpty();
	}
}
