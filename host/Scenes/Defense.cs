// The example player's Defense scene: the defense mini-game.
using UnityEngine;

public static partial class Scenes
{
	static void Defense()
	{
		Kit.KeptManagers();
		Kit.FillEmpty();
	}
}
