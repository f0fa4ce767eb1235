// The example player's scene registry: one builder per scene name.
using UnityEngine;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		// Each scene name maps to its builder; the Player constructor calls this before any scene
		// loads.
		Engine.RegisterScene("Intro", Intro);
		Engine.RegisterScene("Village", Village);
		Engine.RegisterScene("Dungeon", Dungeon);
		Engine.RegisterScene("Battle", Battle);
		Engine.RegisterScene("Defense", Defense);
		Engine.RegisterScene("Pvp", Pvp);
		Engine.RegisterScene("ServerTest", ServerTest);
	}

	static void Intro()
	{
		Kit.KeptManagers();
		Kit.Make<IntroManager>("IntroManager");
		Kit.Make<CodeStage.AntiCheat.Examples.ActRotatorExample>("Logo");
		Kit.FillEmpty();
	}
}
