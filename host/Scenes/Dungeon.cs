// The example player's Dungeon scene: the slime dungeon.
using UnityEngine;

public static partial class Scenes
{
	static void Dungeon()
	{
		Kit.KeptManagers();
		Kit.FillEmpty();
	}
}
