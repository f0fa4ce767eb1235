/*
 * Wraps ObscuredPrefs in one persistent instance that other classes reach through the static
 * field. On each launch it advances a GameStart counter stored there. When that counter is 0,
 * ResetAllPrefs writes defaults for a long list of keys and saves them. The SetPrefs overloads
 * save after every write. The GetPrefs methods return 0, 0f or an empty string for a missing key.
 */
using UnityEngine;

public class StatController : MonoBehaviour {

	public static StatController instance;

	/// <summary>
	/// Launch counter; only the value read just before the three branches below decides which step
	/// runs.
	/// </summary>
	private int gameStart;

	void Awake(){		
		// The first instance becomes the shared one; any later duplicate is destroyed and returns
		// before touching GameStart, so duplicates never advance the counter.
		if (instance == null) {
			instance = this;
		}
		else if (instance != this) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);

		// Creating the key with 0 when it is missing sends a fresh install through the reset
		// branch below.
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("GameStart")) {
			gameStart = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("GameStart");
		} else {			
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("GameStart", 0);			
		}

		// This local is not updated by the writes below, so at most one branch runs per launch. A
		// fresh install reads 0, resets and stores 1. The next launch reads 1 and stores 2, and
		// the one after reads 2 and stores 3. From then on, 3 matches no branch and nothing
		// changes.
		gameStart = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("GameStart");

		if(gameStart == 0)
		{
			// ResetAllPrefs ends with Save, so the defaults are flushed before the counter moves
			// to 1.
			ResetAllPrefs ();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("GameStart", 1);
		}
		if(gameStart == 1)
		{
			// 1이 부여됨과 동시에 오프라인 보상 & 광고 충전(+5~10) 등등이 일어남.
			// 그 후 2로 넘어감.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("GameStart", 2);
		}
		if(gameStart == 2)
		{
			// 타이틀 후 진입시 설명에 따라서 메인이나 튜토리얼로 넘어감.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("GameStart", 3);
		}
	}
	// Use this for initialization
	void Start () {		
	}

	private void ResetAllPrefs()
	{
		// The counter is 0 here too; Awake sets it to 1 right after this method returns.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("GameStart", 0);

		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString ("AdmobCheck","on");
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("AdmobFullBannerView",0);  // 그대로 두었음.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("StarterPack1",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("StarterPack2",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpeedPack",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("CrazyPack",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpecialPack1",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpecialPack2",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpecialPack3",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpecialPack4",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpecialPack5",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpecialPack6",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpecialPack7",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpecialPack8",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpecialPack9",0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SpecialPack10",0);


		// Sound
		PlayerPrefs.SetInt ("MutePreference",0);

		// Ads S-- (광고 보상)
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("AdsAvailables",1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString ("lastAdsTime" , string.Empty);
		// Ads E--

		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("TutorialVillage", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("TutorialStair", 0);

		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString ("EvoUSERID" , string.Empty);	// UserID 저장.

		// Hero Info Level S- - (히어로 출석에 가깝다.)		
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("ClearHeroLevel", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("limitHeroLevel" , 30);
		// 1번은 레벨 2(출처)
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("LevelHero1", 2);

		for (int i = 0; i < 50; i++)	// 몬스터 타입 추가.
		{
			// Skipping i == 0 leaves key LevelHero1 out, so the 2 set above is kept; each SetPrefs
			// call also saves, once per key.
			if(i != 0)
			{
				SetPrefs ("LevelHero" + (i + 1), 0);
			}
		}

		// Hero Upgrade 관련 S--
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("UpgradeLevelHero1", 1);

		// Covers DontEvoHero1 through DontEvoHero50, all at 0.
		for (int i = 0; i < 50; i++)
		{
			SetPrefs ("DontEvoHero" + (i + 1), 0);
		}
		// Hero Upgrade 관련 E--

		// Hero Level S- -
		for (int i = 0; i < 30; i++)
		{
			// Covers LevelRareHero1 through LevelRareHero30.
			SetPrefs ("LevelRareHero" + (i + 1), 0);
		}
		// Hero Level E- -

		// Random Hero S- -
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("RandomRareHero1", 0);
		// The three RandomRareHero slots start with distinct values: 0, 1 and 2.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("RandomRareHero2", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("RandomRareHero3", 2);
		// Random Hero E--

		// Pvp S--
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpFirstPlay", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpHeroSit1", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpHeroSit2", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpHeroSit3", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpHeroSit4", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpHeroSit5", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpHeroSit6", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpHeroSit7", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpHeroSit8", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpHeroSit9", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpHeroSit10", 0);

		// 페널티 타임 관련.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpChargeTimeNow", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpChargeTimeMax", 600);	//10분
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpPlayAvailableNum", 5);

		// 드래곤 아이템 관련.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("healingAvailableNum", 3);

		// 상대 아이디
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString ("opponentHero" , string.Empty);

		// pvpMyNickName -> 내 닉네임
		// nickNameSaved -> 내 닉네임을 한번이라도 입력했는지 체크한다.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString ("pvpMyNickName" , string.Empty);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("nickNameSaved", 0);

		// My Ranking 정보
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpMyRankingNum", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpMyRankingPointNum", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpRecordWinNum", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpRecordLostNum", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("pvpRewardAmount", 0);
		// Pvp E--

		// 입장이 가능한 던전 층을 Save, Load
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("ClearDungeonStage", 0);

		// 수집품 획득 확인
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("CollectItem1", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("CollectItem2", 0);

		// 재화 관련		
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SavedGold", 0); 
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SavedRuby", 0); 
		// Stone is the only currency here with a nonzero start, 80; gold and ruby begin at 0.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SavedStone", 80);   // Stone -> LuckyStone 개념

		// 업적 - 진화 Num, 소환 Num, 던전입장 Num, 던전클리어 Num, 보스처치 Num, 가디언소환 Num
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("evolutionNowAchiv", 0);
		// Each achievement pairs a Now counter starting at 0 with a Max target; for example,
		// evolution needs 5 and spawning needs 50.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("evolutionMaxAchiv", 5);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("spawnNowAchiv", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("spawnMaxAchiv", 50);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("dungeonPlayNowAchiv", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("dungeonPlayMaxAchiv", 3);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("dungeonClearNowAchiv", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("dungeonClearMaxAchiv", 10);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("bossKillNowAchiv", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("bossKillMaxAchiv", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardianCallNowAchiv", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardianCallMaxAchiv", 1);

		// 자동화 아이템 관련 S--
		// (필요 스탯) item_amount = 자동화 아이템 보정치 item_cooltime = 자동화 아이템 쿨타임 item_count = 자동화 아이템 갯수
		// item_autospawn : 자동 소환 레벨 item_autoevolution : 자동 진화 레벨 item_autoruby : 자동 루비 레벨
		// itemActivation_autospawn : 자동 소환 활성 여부  itemActivation_autoevolution : 자동 진화 활성 여부 itemActivation_autoruby : 자동 루비 활성 여부 
		// itemOnOff_autospawn : 자동 소환 ON/OFF	itemOnOff_autoevolution : 자동 진화 ON/OFF
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("item_amount", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("item_cooltime", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("item_count", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("item_levelup", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("item_autospawn", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("item_autoevolution", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("item_autoruby", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("itemActivation_autospawn", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("itemActivation_autoevolution", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("itemActivation_autoruby", 0);
		// The itemOnOff_ flags start at 1, while the matching itemActivation_ flags above start at
		// 0.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("itemOnOff_autospawn", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("itemOnOff_autoevolution", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("currentTime_autoruby", 0);

		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("spawnNowNumSaved",5);
		// 스피드 업 관련 (1.)
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("speedUpNowNumSaved", 3);
		// The speedUpNowNumSaved count set just above starts at 3, the same value the ad managers
		// restore after a finished rewarded ad.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("speedUpInfinite", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("UsedSpeedUp", 0);
		// 드래곤 아이템 관련 (2.)
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("moveItemActivate", 0);
		// moveOnOff is stored as the string "on", like AdmobCheck, not as an int flag.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString ("moveOnOff", "on");

		// 자동화 아이템 관련 E--
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("reviewRequestCheck",0); //(별 5개 리뷰 기능 1은 만족 0은 불만족.)

		// 업그레이드 관련 S-- (장비)
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("powerup_weapon", 0);  // 무기
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("powerup_armor", 0);   // 갑옷
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("powerup_boot", 0);    // 부츠
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("powerup_shield", 0);  // 방패
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("powerup_ring", 0);    // 반지
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("powerup_arrow", 0);   // 화살
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("powerup_gold", 0);    // 골드

		// 가디언 관련 S--
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_1", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_2", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_3", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_4", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_5", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_6", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_7", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_8", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_9", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_10", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_11", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("guardian_12", 0);
		// 가디언 관련 E--

		// 보스 관련 S--
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("bossClear", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("bossCallTimeNow", 0);
		// The boss call timer uses the same 600 maximum as pvpChargeTimeMax.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("bossCallTimeMax", 600);

		// This loop and the next cover bossKill1 through bossKill50 and bossReward1 through
		// bossReward50, all at 0. They call ObscuredPrefs.SetInt directly, so these writes wait
		// for the Save at the end of the method.
		for (int i = 0; i < 50; i++)
		{			
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("bossKill" + (i + 1), 0);          // (slime, GolemKing, OgreBoss, SkeletonKing, HellKing, BossGabble)
		}

		for (int i = 0; i < 50; i++)
		{			
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("bossReward" + (i + 1), 0);        // (slime, GolemKing, OgreBoss, SkeletonKing, HellKing, BossGabble)
		}
		// 보스 관련 E--

		// 슬라임 던전 관련 S--
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("slimeClearNumSaved", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("slimeRewardNumSaved", 0);
		// 슬라임 던전 관련 E--

		// God Battle 관련 S-- -> 1부터 50까지
		for (int i = 0; i < 51; i++)
		{
			// With i running from 0 to 50 and 0 skipped, this covers godMonsterLevel1 through
			// godMonsterLevel50, each starting at level 1.
			if(i != 0)
			{
				SetPrefs ("godMonsterLevel" + (i).ToString(), 1);
			}
		}

		for (int i = 0; i < 51; i++)
		{			
			if(i != 0)
			{
				// Covers godMonsterClear1 through godMonsterClear50, all at 0.
				SetPrefs ("godMonsterClear" + (i).ToString(), 0);
			}
		}
		// God Battle 관련 E--

		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
	}

	/// <summary>
	/// Saves right after the write, so the value persists without a later SaveAllPrefs. An int
	/// argument binds to this overload rather than the float one.
	/// </summary>
	public void SetPrefs(string PrefsKey, int intValue)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt (PrefsKey , intValue);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
	}

	/// <summary>
	/// Saves immediately, like the int overload.
	/// </summary>
	public void SetPrefs(string PrefsKey, string strValue)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString (PrefsKey , strValue);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
	}

	/// <summary>
	/// Called with only a key, this writes 0f. A literal such as 5 picks the int overload, so float
	/// values need the f suffix.
	/// </summary>
	public void SetPrefs(string PrefsKey, float fltValue = 0.00f)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat (PrefsKey , fltValue);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
	}

	/// <summary>
	/// Returns 0 when the key is absent, so callers can't tell a missing key from a stored 0;
	/// SoundMuteButton shows OFF for both.
	/// </summary>
	public int GetPrefsInt (string PrefsKey)
	{
		int ReadIntValue = 0;

		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(PrefsKey))
		{
			ReadIntValue = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(PrefsKey);
		}

		return ReadIntValue;
	}

	/// <summary>
	/// Returns 0f when the key is absent.
	/// </summary>
	public float GetPrefsFloat (string PrefsKey)
	{
		float ReadFloatValue = 0.00f;

		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(PrefsKey))
		{
			ReadFloatValue = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat(PrefsKey);
		}

		return ReadFloatValue;
	}

	/// <summary>
	/// Returns string.Empty when the key is absent.
	/// </summary>
	public string GetPrefsString (string PrefsKey)
	{
		string ReadStringValue = string.Empty;

		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(PrefsKey))
		{
			ReadStringValue = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString(PrefsKey);
		}

		return ReadStringValue;
	}

	/// <summary>
	/// Flushes writes made through ObscuredPrefs directly rather than through SetPrefs.
	/// </summary>
	public void SaveAllPrefs ()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
