// The example player's Pvp scene: PvP.
using UnityEngine;

public static partial class Scenes
{
	static void Pvp()
	{
		Kit.KeptManagers();
		Kit.FillEmpty();
	}
}
