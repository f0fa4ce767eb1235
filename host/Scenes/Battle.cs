// The example player's Battle scene: the god battle.
using UnityEngine;

public static partial class Scenes
{
	static void Battle()
	{
		Kit.KeptManagers();
		Kit.FillEmpty();
	}
}
