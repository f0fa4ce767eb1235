/*
 * Runs the summon charge counter. Each frame a slider fills over createTime seconds, and when it
 * is full one stored charge is added, up to the maximum from ItemUpgradeManager. The count is
 * saved to prefs so it survives restarts. HeroSpawnAction spends a charge to add a random hero
 * type through HeroManager while the field is below capacity, and otherwise opens the full popup.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class HeroSpawnManager : MonoBehaviour {

	public UISprite summonerSprite;

	public UILabel spawnNowAvailibleNumLabel;
	public UILabel spawnMaxAvailibleNumLabel;
	public UISlider heroSpawnCountSlider;

	int spawnNowNum;
	int spawnMaxNum;
	float time;
	float createTime;


	HeroManager heroManagerScript;
	ItemUpgradeManager itemUpgradeManagerScript;
	NavigationManager navigationManagerScript;

	void Awake(){
		heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
		itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();

	}

	void Start () {
		spawnNowNum = StatController.instance.GetPrefsInt ("spawnNowNumSaved");
		createTime = 5.5f;
		
		// Until this runs, spawnMaxNum is 0, so Cooltime shows a full slider for the first 0.1 s.
		Invoke ("RefreshSpawnCountLabel", 0.1f);
	}

	/// <summary>
	/// With createTime 5.5, the slider fills by deltaTime / 5.5 each frame. The frame after it
	/// passes full resets it and adds a charge. At the maximum, the timer pauses where it stands.
	/// </summary>
	void Cooltime(){
		if (spawnNowNum >= spawnMaxNum) {
			heroSpawnCountSlider.value = 1;
		}
		else if (spawnNowNum < spawnMaxNum){
			if (time < createTime) {

				time += Time.deltaTime;
				heroSpawnCountSlider.value = (time / createTime);

			} else {
				time = 0.0f;
				heroSpawnCountSlider.value = 0;
				spawnNowNum ++;
				StatController.instance.SetPrefs ("spawnNowNumSaved", spawnNowNum);
				RefreshSpawnCountLabel();
			}
		}

	}

	public void RefreshSpawnCountLabel(){
		spawnMaxNum = itemUpgradeManagerScript.itemNowNum_SpawnCount;
		createTime = itemUpgradeManagerScript.itemNowNum_SpawnCoolTime;

		spawnMaxAvailibleNumLabel.text = spawnMaxNum + "";
		spawnNowAvailibleNumLabel.text = spawnNowNum + "";
	}


	/// <summary>
	/// Rolls in [0, spawnLv). A roll above 4 is rerolled: 60% of the time within 0–5, otherwise
	/// across the full range. Example: spawnLv 8 rolls 6, random2 is 3, and the reroll is in 0–5.
	/// Results at or above heroesGetNum - 1 become index 0.
	/// </summary>
	public void HeroSpawnAction(){
		int heroNowAmount = heroManagerScript.heroAmountNow;
		int heroMaxAmount = heroManagerScript.heroAmountMax;

		if (heroNowAmount < heroMaxAmount) {
			if(spawnNowNum > 0){
				int spawnLv = itemUpgradeManagerScript.itemNowNum_SpawnLevel;
				int random = Random.Range (0,spawnLv);

				if(random > 4){
					int random2 = Random.Range (0,10);
					if(random2 < 6){
						random = Random.Range (0,6);
					}else{
						random = Random.Range (0,spawnLv);
					}

				}


				if(random >= (HeroInfoManager.Instance.heroesGetNum - 1)){
					random = 0;
				}
				
				heroManagerScript.AddHeroInstantiate (random);
				
				spawnNowNum --;
				StatController.instance.SetPrefs ("spawnNowNumSaved", spawnNowNum);
				RefreshSpawnCountLabel ();

				//mission
				MissionManager.Instance.MissionDataSave ("spawn", 1);

				StartCoroutine("SpriteSpawnAction");
			}



		}else if (heroNowAmount >= heroMaxAmount){

			navigationManagerScript.OpenHeroFullPop();



		}
		
	}

	/// <summary>
	/// Swaps the summon icon to its pressed sprite for 0.1 s.
	/// </summary>
	IEnumerator SpriteSpawnAction(){

		summonerSprite.spriteName = "menu_icon_spawn_over";
		yield return new WaitForSeconds(0.1f);
		summonerSprite.spriteName = "menu_icon_spawn";
	
	}


	void Update () {
		Cooltime ();
	}
}
