/*
 * Keeps one instance across scenes holding per-type owned counts and computed stats, plus pvp,
 * fire and item values that other scripts read and write. HeroInfoLoad reads the unlocked-type
 * count and each type's owned count from ObscuredPrefs. HeroStatLoad sizes the stat arrays to that
 * count and derives attack, energy, gold and speed from CSV rows, upgrade levels and percentage
 * bonuses. Arrays are indexed by type id - 1, while pref keys and tags use the id itself.
 * HeroStatLoad relies on heroesGetNum from HeroInfoLoad and on a CSV row for each index.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class HeroInfoManager : MonoBehaviour {

	public static HeroInfoManager Instance;
	
	public int heroesGetNum;
	
	
	public int[] heroesAmount = null;
	int heroesAmountCheck;
	public int[] heroLevelNum = null;
	public int[] heroAttackNum = null;
	public int[] addAttackNum = null;
	public int[] heroEnergyNum = null;
	public int[] addEnergyNum = null;
	public int[] heroEarnGoldNum = null;
	public float[] heroSpeedNum = null;
	
	
	public int powerUpNowNum_Weapon;
	public int powerUpNowNum_Armor;
	public int powerUpNowNum_Boot;
	
	public int powerUpNowNum_Shield;
	public int powerUpNowNum_Ring;
	public int powerUpNowNum_Arrow;
	public int powerUpNowNum_Gold;
	
	
	public int guardianNowNum_1;
	public int guardianNowNum_2;
	public int guardianNowNum_3;
	public int guardianNowNum_4;
	public int guardianNowNum_5;
	public int guardianNowNum_6;
	public int guardianNowNum_7;
	
	
	
	public int rareHeroTypeAmount;
	public int rareHeroGetAmount;
	public int[] rareHeroLevelNum = null;
	public int[] rareHeroAttackNum = null;
	public int[] rareHeroEnergyNum = null;
	public float[] rareHeroSpeedNum = null;
	public int[] inGameRareHeroNum = null;
	
	public string pvpNickNamePlayer;
	public string pvpNickNameOpp;
	public int pvpRankingPlayer;
	public int pvpRankingOpp;
	public int pvpScorePlayer;
	public int pvpScoreOpp;
	public int[] pvpMyHeroMemberNum = null;
	public int[] pvpOpponentHeroMemberNum = null;
	public int[] pvpMyHeroAttackNum = null;
	public int[] pvpMyHeroEnergyNum = null;
	public float[] pvpMyHeroSpeedNum = null;
	public int[] pvpOpponentHeroAttackNum = null;
	public int[] pvpOpponentHeroEnergyNum = null;
	public float[] pvpOpponentHeroSpeedNum = null;
	public int pvpBattlePoint;
	public string pvpResultString;
	
	public int fireInfinite;
	public int fireCount;
	public int fireCharge;
	public int fireCountReduce;
	public int pvpPlayed;
	public int ticketUsed;
	public string pvpAutoPlay;
	
	/// <summary>
	/// Saved positions: the row is type index, the column is copy index, and each entry is "x;y" or
	/// null.
	/// </summary>
	public string[,] heroPositionData;
	
	float setSpeedNum;
	public int detailViewHeroNum;
	
	public bool dontTouchHeroes;
	
	public string playMode;
	public string moveCheck;
	
	int bannerId;
	public int admobCheckCount;
	public bool monsterDefenseMode;
	
	
	public bool pvpPlayMode;
	
	void Awake(){

		// The first instance becomes Instance and survives scene loads, so its position table
		// persists. Later copies are destroyed.
		if (Instance) 
			DestroyImmediate(this.gameObject);
		else
		{
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		
		HeroInfoLoad ();
		monsterDefenseMode = false;
		pvpBattlePoint = 0;
		pvpPlayed = 0;
		fireCountReduce = 0;
		fireCharge = 0;
		heroPositionData = new string[40, 40];

	}
	
	void Start () {
		PvpPlayDataReset ();

		HeroStatLoad ();

		pvpAutoPlay = "off";
	}

	public void PvpPlayDataReset(){
		pvpBattlePoint = 0;

	}

	public void HeroInfoLoad(){

		heroesGetNum = ObscuredPrefs.GetInt("ClearHeroLevel");
		// Capped at 40 to match the row count of heroPositionData.
		if(heroesGetNum > 40){
			heroesGetNum = 40;
		}
		// A new array is created on each call, so references taken before a reload keep the old
		// counts.
		heroesAmount = new int[heroesGetNum];
		for (int i = 0; i < heroesGetNum; i++) {
			heroesAmount[i] = ObscuredPrefs.GetInt ("LevelHero" + (i + 1));
		}
		
	}
	
	public void HeroStatLoad(){
		//upgradeNum
		heroLevelNum = new int[heroesGetNum];
		for (int j = 0; j < heroesGetNum; j++) {
			heroLevelNum[j] = ObscuredPrefs.GetInt ("UpgradeLevelHero" + (j + 1));
		}
		
		//addingAttackNum
		addAttackNum = new int[heroesGetNum];
		for (int k = 0; k < heroesGetNum; k++) {
		   addAttackNum [k] = (int)CsvLoader.Instance.heroData [k] ["AddAttack"];
		}
		
		//addingEnergyNum
		addEnergyNum = new int[heroesGetNum];
		for (int k = 0; k < heroesGetNum; k++) {
			addEnergyNum [k] = (int)CsvLoader.Instance.heroData[k]["AddEnergy"];
		}
		
		//attackNum
		
		heroAttackNum = new int[heroesGetNum];
		for (int k = 0; k < heroesGetNum; k++) {
			int basicAttack = (int)CsvLoader.Instance.heroData[k]["HeroAttack"];
			// Integer math truncates. Example: base 10, add 2, level 5 gives 20. With a weapon
			// bonus of 10, 20 + 2 = 22. With guardianNowNum_5 = 5, 22 * 5 / 100 = 1, giving 23.
			int attackStep1 = basicAttack + ((addAttackNum [k]) * heroLevelNum [k]);
			int attackStep2 = attackStep1 + ((attackStep1 * powerUpNowNum_Weapon) / 100);
			int attackStep3 = attackStep2 + ((attackStep2 * guardianNowNum_5) / 100);
			
			heroAttackNum[k] = attackStep3;
		}
		
		//energyNum
		
		heroEnergyNum = new int[heroesGetNum];
		for (int l = 0; l < heroesGetNum; l++) {
			int basicEnergy = (int)CsvLoader.Instance.heroData[l]["HeroEnergy"];
			
			// Same scheme as attack, with only the armor percentage applied.
			int energyStep1 = basicEnergy + ((addEnergyNum [l]) * heroLevelNum [l]);
			int energyStep2 = energyStep1 + ((energyStep1 * powerUpNowNum_Armor) / 100);
			
			
			heroEnergyNum[l] = energyStep2;
		}
		
		//gold goal level
		
		heroEarnGoldNum = new int[heroesGetNum];
		for(int m = 0; m < heroesGetNum; m ++){
			int basicGold = (int)CsvLoader.Instance.heroData[m]["EarnGold"];
			
			
			// Gold rises by one per upgrade level on top of the CSV base.
			heroEarnGoldNum[m] = basicGold + heroLevelNum[m];
		} 
		
		//speed
		heroSpeedNum = new float[heroesGetNum];
		// Seconds between attacks: 1.0 minus 0.005 per level, then cut by the boot percentage.
		// Level 40 with boot 10 gives 0.8, then 0.8 - 0.08 = 0.72. Above level 100 the value is
		// fixed at 0.435 and boot is ignored.
		for(int m = 0; m < heroesGetNum; m ++){
			float basicSpeed = 1.0f;
			float speedRateStep1 = 0.0050f;
			float speedStep1 = basicSpeed - (speedRateStep1 * heroLevelNum [m]);
			
			
			heroSpeedNum [m] = speedStep1 - ((speedStep1 * powerUpNowNum_Boot) / 100);;
			
			if(heroLevelNum[m] > 100){
				heroSpeedNum [m] = 0.435f;
			}
		}
	}

	public void RareHeroStatLoad(){
	}

	public void HeroGetSave(int heroNum, int amount){
		// Adds to the cached count, so heroesAmount must be current. The key uses the 1-based
		// heroNum, and the reload refreshes the array afterwards.
		heroesAmountCheck = heroesAmount [heroNum - 1];

		StatController.instance.SetPrefs ("LevelHero" + heroNum, heroesAmountCheck + amount);
		HeroInfoLoad ();
		
	}	
	
	void Update () {
	
	}
}
