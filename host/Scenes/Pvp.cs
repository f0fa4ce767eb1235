// The example player's Pvp scene: the lounge, the seat buttons, the member lists and the battle field.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static void Pvp()
	{
		Kit.KeptManagers();
		var ui = Kit.Obj("UI Root");
		var battle = Kit.Make<PvpBattleManager>("PvpBattleManager");
		// fireEffect1 to fireEffect5, each with the default EffectsInstantiate script.
		battle.fireEffect = Kit.Prefabs(5, n => Effect("fireEffect" + n));
		battle.userAttackEffect = Effect("userAttackEffect", typeof(PvpAttackUser));
		battle.oppAttackEffect = Effect("oppAttackEffect", typeof(PvpAttackOpp));
		battle.damageEffect = Effect("damageEffect");
		battle.userHeroObject = Kit.Prefab("UserHero", null, typeof(PVPHeroControlUser));
		battle.oppHeroObject = Kit.Prefab("OppHero", null, typeof(PVPHeroControlOppenent));
		battle.dracarysObject = Kit.Prefab("Dracarys", null, typeof(tk2dSpriteAnimator), typeof(Dracarys));
		battle.resultPop = Kit.Obj("resultPop", ui, false);
		battle.resultLabel = Kit.Make<UILabel>("resultLabel", battle.resultPop);

		var lounge = Kit.Make<PvpManager>("PvpManager");
		lounge.rankingPop = Kit.Obj("rankingPop", ui);
		// Seat1 to Seat10 under the ranking pop-up, which, unlike the lists, starts active.
		lounge.seatSprite = Enumerable.Range(1, 10).Select(n => Kit.Make<UISprite>("Seat" + n, lounge.rankingPop)).ToArray();
		lounge.basicMemberList = Kit.Obj("basicMemberList", ui, false);
		// Forty basic and thirty rare rows, each created inactive under its hidden list and
		// numbered from 1.
		for (int n = 1; n <= 40; n++) Kit.Make<MemberListBasic>("Basic" + n, lounge.basicMemberList, false).memberListNum = n;
		lounge.rareMemberList = Kit.Obj("rareMemberList", ui, false);
		for (int n = 1; n <= 30; n++) Kit.Make<MemberListRare>("Rare" + n, lounge.rareMemberList, false).memberListNum = n;
		Kit.Make<PvpServerManager>("PvpServerManager");
		Kit.Make<UnityAdsPvpManager>("UnityAdsPvpManager");
		// Runs after all explicit wiring, so only fields still empty get placeholders.
		Kit.FillEmpty();
	}
}
