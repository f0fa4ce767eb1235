/*
 * Fills the detail panel for the hero id in HeroInfoManager.detailViewHeroNum and handles its
 * buttons. Each enable recomputes stats and redraws the labels. The evolve-lock buttons toggle the
 * per-hero "DontEvoHero" pref that HeroControl checks before merging. Removal lowers the owned
 * count by one, destroys every hero object and respawns the field from the new counts.
 */
using UnityEngine;

public class HeroDetailView : MonoBehaviour {
	public UISprite heroSprite;
	public UILabel heroNameLabel;
	public UILabel heroIntroLabel;
	public UILabel heroLevelLabel;
	public UILabel heroAttackLabel;
	public UILabel heroEnergyLabel;
	public UILabel heroSpeedLabel;

	public GameObject dontEvoBt;
	public GameObject doEvoBt;
	public GameObject removeHeroBt;
	public GameObject removeCheckPopUp;
	public GameObject removeResultLabel;

	int heroLevel;
	int heroAttack;
	int heroEnergy;
	float heroSpeed;
	int heroIdNum;

	GameObject[] target;

	HeroManager heroManagerScript;

	/// <summary>
	/// On first activation OnEnable runs before Start, so both refresh. Later reopenings refresh
	/// only here.
	/// </summary>
	void OnEnable(){
		heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
		RefreshInfo ();
	}

	void OnDisable(){
		// Hiding the confirm popup on close means it is not still open when the panel returns.
		removeCheckPopUp.SetActive (false);
	}

	void Start () {
		RefreshInfo ();
	}

	/// <summary>
	/// Stats are recomputed before reading so upgrades show. Ids are 1-based: id 3 reads index 2
	/// and sprite "hero3".
	/// </summary>
	void RefreshInfo(){

		HeroInfoManager.Instance.HeroStatLoad ();
		heroIdNum = HeroInfoManager.Instance.detailViewHeroNum;

		heroSprite.spriteName = "hero" + heroIdNum;
		heroNameLabel.text = I2.Loc.ScriptLocalization.Get("HeroInfo/heroname" + heroIdNum);
		heroIntroLabel.text = I2.Loc.ScriptLocalization.Get("HeroInfo/heroinfo" + heroIdNum);
		
		heroLevel = HeroInfoManager.Instance.heroLevelNum [heroIdNum - 1];
		heroLevelLabel.text = heroLevel.ToString ();
		heroAttack = HeroInfoManager.Instance.heroAttackNum [heroIdNum - 1];
		heroAttackLabel.text = heroAttack.ToString ();
		heroEnergy = HeroInfoManager.Instance.heroEnergyNum [heroIdNum - 1];
		heroEnergyLabel.text = heroEnergy.ToString ();
		heroSpeed = HeroInfoManager.Instance.heroSpeedNum [heroIdNum - 1];
		heroSpeedLabel.text = heroSpeed.ToString ();

		ManageBtCondition ();

	}

	void ManageBtCondition(){
		int evoCheckNum = StatController.instance.GetPrefsInt("DontEvoHero" + heroIdNum);

		// A pref of 1 shows the "don't evolve" button; any other value shows the evolve button.
		if (evoCheckNum == 1) {
			dontEvoBt.SetActive(true);
			doEvoBt.SetActive(false);
		}
		else {
			dontEvoBt.SetActive(false);
			doEvoBt.SetActive(true);
		}


		// Removal is offered only while at least one copy of this type is owned.
		if (HeroInfoManager.Instance.heroesAmount [heroIdNum - 1] >= 1) {
			removeHeroBt.SetActive (true);
		}else {
			removeHeroBt.SetActive (false);
		}
	}
	
	public void OpenRemoveHeroPopup(){
		removeCheckPopUp.SetActive (true);
	}
	
	public void CloseRemoveHeroPopup(){
		removeCheckPopUp.SetActive (false);
	}
	
	/// <summary>
	/// Refuses when the field holds one hero or fewer, or none of this type, so the last hero is
	/// never removed. Example: 3 owned sets "LevelHero"+id to 2. Counts reload, every hero object
	/// is destroyed, and HeroInitialize spawns 2 of this type again.
	/// </summary>
	public void RemoveHeroAction(){
		if (heroManagerScript.heroAmountNow <= 1 || 
		    HeroInfoManager.Instance.heroesAmount [heroIdNum - 1] == 0) {
			removeCheckPopUp.SetActive (false);
			return;
		}
		
		int prevAmount = HeroInfoManager.Instance.heroesAmount[heroIdNum - 1];
		
		int RemovedAmount = prevAmount - 1;
		
		StatController.instance.SetPrefs("LevelHero" + heroIdNum, RemovedAmount);
		
		HeroInfoManager.Instance.HeroInfoLoad ();
		
		// The bound includes heroesGetNum, covering tags "hero1" through "hero"+heroesGetNum.
		for (int i=1; i < (HeroInfoManager.Instance.heroesGetNum + 1); i ++) {
			target = GameObject.FindGameObjectsWithTag ("hero" + i);
			foreach (GameObject hero in target) {
				Destroy (hero.gameObject);
			}
		}


		
		heroManagerScript.HeroInitialize ();
		removeCheckPopUp.SetActive (false);
		
		
		removeResultLabel.SetActive (true);
		// The confirmation label hides itself after 2 s.
		Invoke ("RemoveResultLabel", 2);

		ManageBtCondition ();
		
	}
	
	void RemoveResultLabel(){
		removeResultLabel.SetActive (false);
		
	}


	public void DontEvoHeroOn(){
		// 1 blocks merging this type in HeroControl; 0 allows it again.
		StatController.instance.SetPrefs("DontEvoHero" + heroIdNum, 1);
		ManageBtCondition ();
	}

	public void DontEvoHeroOff(){
		StatController.instance.SetPrefs("DontEvoHero" + heroIdNum, 0);
		ManageBtCondition ();
	}

	void Update () {
	
	}
}
