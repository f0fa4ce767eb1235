/*
 * Drives one mission row: every frame it reads the current and target counts for missionName from
 * prefs, shows them as text and on the slider, and turns the reward button on once the count
 * reaches the target. Claiming grants rewardNumSet rubys and raises the saved target by addNumber,
 * so the row returns to showing progress until the count catches up.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class MissionItemList : MonoBehaviour
{
	public string missionName;

	public UISlider missionSlider;
	public UILabel missionCounter;
	public UILabel rewardRubyNumLabel;

	public GameObject bt_rewardOn;
	public GameObject bt_rewardOff;

	private int countNow = 0;
	private int countMax = 0;
	public int rewardNumSet;
	public int addNumber;
	private int sumAddNumber;

	void Start()
	{
		
	}

	void OnEnable()
	{

	}

	private void AchiveDataLoad()
	{
		countNow = StatController.instance.GetPrefsInt(missionName + "NowAchiv");
		countMax = StatController.instance.GetPrefsInt(missionName + "MaxAchiv");
		missionCounter.text = countNow.ToString() + " / " + countMax.ToString();
		// The slider takes the ratio directly; e.g. 3 of 10 gives 0.3.
		float missionPercent = (float)countNow / (float)countMax;
		missionSlider.value = missionPercent;
	}

	private void AchiveLevelClear()
	{
		bt_rewardOn.SetActive(true);
		bt_rewardOff.SetActive(false);
	}

	public void GetAchiveReward()
	{
		CoinManager.Instance.AddRubys(rewardNumSet);
		bt_rewardOn.SetActive(false);
		bt_rewardOff.SetActive(true);
		MaxNumReset();
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	private void MaxNumReset()
	{
		// The new target builds on the target that was just reached; e.g. 10 plus an addNumber of
		// 5 makes the next target 15, while the current count is kept.
		sumAddNumber = countMax + addNumber;
		StatController.instance.SetPrefs(missionName + "MaxAchiv", sumAddNumber);
	}

	void Update()
	{
		AchiveDataLoad();
		if(countNow >= countMax)
		{
			AchiveLevelClear();
		}
	}
}
