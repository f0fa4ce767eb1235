using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// HeroDungeonControl - 던전에 등장하는 노말 히어로들의 공격과 이동에 관련된 클래스
/// </summary>

public class HeroDungeonControl : MonoBehaviour {

	// Hero Type & Key Number
	public string heroType; // hero = 노말 히어로 , rare = 레어 히어로
	public int heroIdNum; // 히어로 id 번호 (InGame HeroInfo 참고)

	// 히어로 드래그 관련
	private Vector3 dist;
	private float posX;
	private float posY;

	private tk2dSpriteAnimator anim;
	private tk2dSprite heroSprite;
	private tk2dSprite mySprite;
	private GameObject slimeObjectFind;

	public tk2dUIProgressBar heroEnergybar;
	private int heroMaxEnergy;
	private int heroNowEnergy;
	private float attackSpeed;
	private int attackPower;
	public tk2dTextMesh damageNumLabel;

	// Script
	private HeroTeamManager heroTeamManagerScript;
	private DungeonStageManager dungeonStageManagerScript;
	private EnemyControl enemyControlScript;


	void Awake () {
		heroTeamManagerScript = GameObject.Find ("HeroTeamManager").GetComponent<HeroTeamManager> ();
		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager> ();
	}
	
	// Hero 기본 정보 불러오기 & 공격 루틴
	void Start () {
		heroSprite = GetComponent<tk2dSprite>();
		anim = GetComponent<tk2dSpriteAnimator>();

		attackSpeed = HeroInfoManager.Instance.heroSpeedNum[heroIdNum-1];
		attackPower = HeroInfoManager.Instance.heroAttackNum[heroIdNum-1];
		heroMaxEnergy = HeroInfoManager.Instance.heroEnergyNum[heroIdNum-1];
		heroNowEnergy = heroMaxEnergy;

		float playTime = Random.Range(0.0f, 0.6f); // 서로 다른 시간대에 공격하기 위해서 랜덤값을 넣었음.
		InvokeRepeating("AttackPlay", playTime, attackSpeed); // 히어로 공격 모션 반복.
	}

	// 히어로 공격 메서드
	void AttackPlay () {
		if (dungeonStageManagerScript.dungeonCondition == "play") {
			StartCoroutine ("AttackPlaySprite");
			AttackEffect (); // 파티클 이펙트
			transform.DOLocalJump (new Vector3 (0f, 0f, 0f), 0.05f, 1, 0.1f, false).SetRelative ().SetEase (Ease.InOutCubic); // 움찔거림 효과
		}
	}

	// 공격 애니메이션 재생
	IEnumerator AttackPlaySprite () {
		heroSprite.SetSprite ("hero" + heroIdNum + "_1");
		yield return new WaitForSeconds (0.1f);
		heroSprite.SetSprite ("hero" + heroIdNum);
	}

	// 공격 이펙트 생성
	void AttackEffect () {
		float putEffectPosX = gameObject.transform.position.x;
		float putEffectPosY = gameObject.transform.position.y;
		Vector3 putEffectPos = new Vector3 (putEffectPosX, putEffectPosY - 0.2f, 0);
		int randomNum = Random.Range (0, 4);

		if (dungeonStageManagerScript.gameSpeed > 1) {
			if (heroTeamManagerScript.heroAmount >= 7) {
				int intervalPercent = Random.Range (0, 6);
				if (intervalPercent == 2) {
					GameObject heroEffect = Instantiate (heroTeamManagerScript.heroAttackEffect [randomNum], putEffectPos, Quaternion.identity);
				}
			} else {
				int intervalPercent = Random.Range (0, 4);
				if (intervalPercent == 1) {
					GameObject heroEffect = Instantiate (heroTeamManagerScript.heroAttackEffect [randomNum], putEffectPos, Quaternion.identity);
				}
			}
		} else {
			int randomPercent = Random.Range (0, 3);
			if (randomPercent == 1) {
				GameObject heroEffect = Instantiate (heroTeamManagerScript.heroAttackEffect [randomNum], putEffectPos, Quaternion.identity);
			}
		}

		// 히어로 이펙트가 나가는 타이밍에 슬라임에 대미지를 가함.
		Invoke ("SlimeDamage", 1.0f);

		// 공격 사운드 _ 공격할때마다 사운드가 나면 거슬림. 그래서 대신에 8번에 한번 사운드를 재생하도록 함.
		int randomPercent2 = Random.Range (0, 8);
		if (randomPercent2 == 1) {
			SoundManager.Instance.PlaySound (SoundManager.Instance.attackCuteClip);
		}
	}

	// 슬라임에게 히어로의 공격력의 비례하는 대미지를 줌.
	void SlimeDamage () {
		if (dungeonStageManagerScript.dungeonCondition == "play") {
			slimeObjectFind = GameObject.FindGameObjectWithTag ("slime");
			slimeObjectFind.SendMessage ("SlimeDamage", attackPower);
		}
	}

	void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		anim.Stop ();
		heroSprite.SetSprite ("hero" + heroIdNum);
	}

	// 히어로 드래그 Start
	void OnMouseDown() {
		dist = Camera.main.WorldToScreenPoint(transform.position);
		posX = Input.mousePosition.x - dist.x;
		posY = Input.mousePosition.y - dist.y;
	}
	
	// 히어로 드래그 Drag
	void OnMouseDrag() {
		if (transform.gameObject.transform.position.x <= -0.5 && transform.gameObject.transform.position.x >= -6) {
			Vector3 OrgPosition = new Vector3 (Input.mousePosition.x - posX, dist.y, dist.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (OrgPosition);
			transform.position = curPosition;
		}
	}

	// 슬라임의 공격 에너지 충돌 체크
	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.CompareTag("slimeAttack")) {
			other.gameObject.SendMessage("DestroyEffect");
			HeroDamageEffect(); // 슬라임 몬스터에게 공격받는 이펙트
		}
	}

	// 슬라임의 공격을 받았을때 이펙트 & 대미지 폰트 표시
	void HeroDamageEffect () {
		// 이펙트 표시
		float putEffectPosX = gameObject.transform.position.x;
		float putEffectPosY = gameObject.transform.position.y;
		Vector3 putEffectPos = new Vector3 (putEffectPosX, putEffectPosY, 0);
		GameObject damageEffect = Instantiate (heroTeamManagerScript.heroDamageEffect, putEffectPos, Quaternion.identity);

		// 대미지 폰트 표시
		int monsterDamageNum = dungeonStageManagerScript.monsterAttackPower;
		damageNumLabel.text = "-" + monsterDamageNum;
		float putNumPosX = gameObject.transform.position.x - 0.35f;
		float putNumPosY = gameObject.transform.position.y + 0.2f;
		Vector3 putNumPos = new Vector3 (putNumPosX, putNumPosY, 0);
		tk2dTextMesh damageNumText = Instantiate (damageNumLabel, putNumPos, Quaternion.identity);

		if (dungeonStageManagerScript.dungeonCondition != "stop") {
			HeroReduceEnergy();
		}

		SoundManager.Instance.PlaySound (SoundManager.Instance.damageClip);
	}

	// 히어로 에너지 감소
	void HeroReduceEnergy () {
		if (heroNowEnergy > 0) {
			heroNowEnergy = heroNowEnergy - dungeonStageManagerScript.monsterAttackPower;
			float percentNum = (float)heroNowEnergy / (float)heroMaxEnergy;
			heroEnergybar.Value = percentNum;
		}
		if (heroNowEnergy <= 0) {
			DestroyHero ();
		}
	}

	// 히어로 제거
	void DestroyHero () {
		heroTeamManagerScript.HeroAmountCount();
		Destroy(gameObject);
	}


	// Update is called once per frame
	// 히어로가 필드 밖으로 벗어나지 않도록 함. 320 * 480 해상도 기준
	void Update () {
		if (transform.gameObject.transform.position.x > -0.5 || transform.gameObject.transform.position.x < -6.5) {
			Vector3 OrgPosition = new Vector3 (-3, -0.62f, 0f);
			transform.gameObject.transform.position = OrgPosition;
		}		
	}
}
