using UnityEngine;
using DG.Tweening;

/// <summary>
/// SlimeAttackEffect - 슬라임 몬스터가 공격할때 뿌리는 소형 에너지 파티클 효과
/// </summary>

public class SlimeAttackEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		RandomScale ();  // 사이즈를 제각각 다르게 함
		EffectMoving (); // 동그라미 처럼 둥둥 떠다니는 듯한 연출을 함
	}

	// 크기는 랜덤하게 변함
	void RandomScale () {
		float scaleNum = Random.Range (-0.4f, 0.2f);
		transform.DOScale (new Vector3 (scaleNum, scaleNum, 0), 0.3f).SetRelative ().SetEase (Ease.InOutQuint).SetLoops(1, DG.Tweening.LoopType.Yoyo);
	}

	// 일정 시간 후에 이펙트 제거하도록 함
	void EffectMoving () {
		transform.DOLocalMove (new Vector3 (-10f, 0f, 0f), 1.3f, false).SetRelative ().SetEase (Ease.InOutFlash);
		Invoke ("DestroyEffect", 1.5f);
	}

	public void DestroyEffect () {
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
