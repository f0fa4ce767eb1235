using UnityEngine;

// PVP 전투: 양쪽 영웅 생성, 전투 종료, 드라카리스.
public class PvpBattleManager : MonoBehaviour {

	public GameObject[] fireEffect;
	public GameObject userAttackEffect;
	public GameObject oppAttackEffect;
	public GameObject damageEffect;

	public void ReduceHeroAmount(string side){
	}

	public void DracarysButton(){
	}
}
