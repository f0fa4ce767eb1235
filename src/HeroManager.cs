/*
 * Spawns and merges hero objects and keeps the on-field count labels up to date. HeroInitialize
 * places heroesAmount[i] copies of each prefab: at a saved "x;y" position when moveCheck is "off"
 * and one exists, otherwise at random. EvolutionHeroes handles a merge started by HeroControl. It
 * expects evolutionHeroAmount, evolutionSourceNum and evolutionTargetNum to be set first, pairs
 * copies into the next type and unlocks new types. After each change HeroAmountCheck recounts,
 * recomputes stats and refreshes the labels.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using I2.Loc;

public class HeroManager : MonoBehaviour {
	/// <summary>
	/// Prefab for hero id n is at index n - 1.
	/// </summary>
	public GameObject[] heroObjectList;
	/// <summary>
	/// Heroes whose id is at or above this value open the final-hero popup instead of evolving.
	/// </summary>
	public int limitHeroNum;
	public int evolutionSourceNum;
	public int evolutionTargetNum;
	public int evolutionHeroAmount;

	int heroShareNum;
	int heroRestNum;
	int heroGetNum;

	Vector3 heroPosition;
	Vector3 effectPosition;

	public GameObject[] heroAttackObject;

	public GameObject newHeroPopObject;
	public UISprite newHeroSprite;
	public GameObject newHeroEffect;
	public UILabel newHeroNameLabel;


	public UILabel heroAmountNowNum;
	public UILabel heroAmountMaxNum;
	
	public int heroAmountNow;
	public int heroAmountMax;

	public GameObject heroSpawnEffect;
	public GameObject heroEvolutionEffect;

	ItemUpgradeManager itemUpgradeManagerScript;


	void Awake(){
		itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();
	}

	void Start () {
		HeroInitialize ();
	}

	public void HeroInitialize(){
		for (int i = 0; i < HeroInfoManager.Instance.heroesGetNum; i++) {
			for (int j = 0; j < HeroInfoManager.Instance.heroesAmount[i]; j ++)
			{
				// The saved string splits at ';' into x and y. z is set to 0 here, and
				// HeroControl.Update then sets it from y.
				if(HeroInfoManager.Instance.heroPositionData[i,j] != null && HeroInfoManager.Instance.moveCheck == "off"){
					char splitTag = ';';
					string[] PositionData = HeroInfoManager.Instance.heroPositionData[i,j].Split(splitTag);
					
					float posX = float.Parse(PositionData[0]);
					float posY = float.Parse(PositionData[1]);
					
					heroPosition = new Vector3(posX, posY, 0);
					
				}else {

					
					float positionX = Random.Range(-2.0f, 2.0f);
					float positionY = Random.Range(-0.8f, 0.8f);
					
					heroPosition = new Vector3(positionX, positionY, 0);
				}


				GameObject heroObject = Instantiate (heroObjectList[i], heroPosition, Quaternion.identity);
			}
		}


		HeroAmountCheck ();
	}

	/// <summary>
	/// Sums owned counts across unlocked types: [3, 2, 1] shows 6. The max label updates 0.1 s
	/// later.
	/// </summary>
	void HeroAmountCheck(){
		heroAmountNow = 0;
		for (int j = 0; j < HeroInfoManager.Instance.heroesGetNum; j ++)
		{
			heroAmountNow = heroAmountNow + HeroInfoManager.Instance.heroesAmount[j];
		}
		heroAmountNowNum.text = heroAmountNow + "";

		HeroInfoManager.Instance.HeroStatLoad ();

		Invoke ("RefreshCountLabel", 0.1f);
	}

	/// <summary>
	/// Each pair becomes one hero of the next type, and an odd one stays. Example: 5 copies of type
	/// 2 give share 2 and rest 1, so LevelHero3 rises by 2 and LevelHero2 becomes 1. Two type-3
	/// heroes spawn, plus one type-2 hero.
	/// </summary>
	public void EvolutionHeroes (){
		MissionManager.Instance.MissionDataSave ("evolution", 1);


		heroShareNum = evolutionHeroAmount / 2;
		heroRestNum = evolutionHeroAmount % 2;

		heroGetNum = StatController.instance.GetPrefsInt("LevelHero" + evolutionTargetNum);

		StatController.instance.SetPrefs ("LevelHero" + evolutionTargetNum, heroGetNum + heroShareNum);

		StatController.instance.SetPrefs ("LevelHero" + evolutionSourceNum, heroRestNum);

		// The first time the target id exceeds the unlocked count, it raises ClearHeroLevel, shows
		// the popup, starts upgrade level at 1 and submits the id as a score. Id 10 also unlocks
		// an achievement.
		if (HeroInfoManager.Instance.heroesGetNum < evolutionTargetNum) {
			StatController.instance.SetPrefs ("ClearHeroLevel", evolutionTargetNum);
			NewHeroPopupOpen(evolutionTargetNum);
			StatController.instance.SetPrefs ("UpgradeLevelHero" + evolutionTargetNum, 1);

			SoundManager.Instance.PlaySound(SoundManager.Instance.newHeroClip);

			//for GameService
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore("new leaderboard1", evolutionTargetNum);

			if (evolutionTargetNum == 10) {
				SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("new achievment1");
			}
		}

		HeroInfoManager.Instance.HeroInfoLoad ();
	
		for (int i = 0; i < heroShareNum; i++) 
		{
			float positionX = Random.Range(-1.0f, 1.0f);
			float positionY = Random.Range(-1.0f, 1.0f);
			
			heroPosition = new Vector3(positionX, positionY, 0);

			// The effect spawns just below the origin, where merging heroes gather.
			effectPosition = new Vector3(0, -0.2f, 0);

			GameObject heroObject = Instantiate (heroObjectList[evolutionTargetNum-1], heroPosition, Quaternion.identity);

			GameObject effectObject = Instantiate (heroEvolutionEffect, effectPosition, Quaternion.identity);

		}
	
		if (heroRestNum == 1) {
			float positionX = Random.Range(-1.0f, 1.0f);
			float positionY = Random.Range(-1.0f, 1.0f);
			
			heroPosition = new Vector3(positionX, positionY, 0);
			
			GameObject heroObject = Instantiate (heroObjectList[evolutionSourceNum-1], heroPosition, Quaternion.identity);

		}

		HeroAmountCheck ();
		SoundManager.Instance.PlaySound(SoundManager.Instance.evolutionClip);
	}


	/// <summary>
	/// heroNum is a 0-based prefab index here, while HeroGetSave takes the 1-based id, hence the +
	/// 1.
	/// </summary>
	public void AddHeroInstantiate(int heroNum){

		float positionX = Random.Range(-3.0f, 3.0f);
		float positionY = Random.Range(0, 0.8f);
		
		heroPosition = new Vector3(positionX, positionY, 0);

		effectPosition = new Vector3(positionX, positionY-0.2f, 0);

		GameObject heroObject = Instantiate (heroObjectList[heroNum], heroPosition, Quaternion.identity);

		GameObject effectObject = Instantiate (heroSpawnEffect, effectPosition, Quaternion.identity);

		HeroInfoManager.Instance.HeroGetSave (heroNum + 1, 1);
		HeroAmountCheck ();

		SoundManager.Instance.PlaySound(SoundManager.Instance.instantiateClip);
	}

	public void RefreshCountLabel(){
		
		heroAmountMax = itemUpgradeManagerScript.itemNowNum_HeroAmount;
		heroAmountMaxNum.text = heroAmountMax + "";
		
	}

	/// <summary>
	/// Heroes are marked untouchable while the popup is shown, and it closes itself after 10 s.
	/// </summary>
	public void NewHeroPopupOpen(int target){
		newHeroPopObject.SetActive (true);
		newHeroSprite.spriteName = "hero" + target;

		newHeroNameLabel.text = I2.Loc.ScriptLocalization.Get("HeroInfo/heroname" + target);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		effectPosition = new Vector3(-0.3f, -1.7f, 0);
		GameObject newHeroEffectObject = Instantiate (newHeroEffect, effectPosition, Quaternion.identity);

		Invoke ("NewHeroPopupClose", 10.0f);
		
	}

	public void NewHeroPopupClose(){
		// Removes the first object tagged "Firework" and lifts the touch lock.
		GameObject fireworkParticle = GameObject.FindGameObjectWithTag ("Firework");
		Destroy (fireworkParticle);
		newHeroPopObject.SetActive (false);
		HeroInfoManager.Instance.dontTouchHeroes = false;

	}



	void Update () {
	
	}
}
