/*
 * Loads each guardian's base, per-level and maximum stat from CsvLoader rows, then combines them
 * with the saved level to compute current stats, which it stores both locally and in
 * HeroInfoManager. RefreshGuardianData loads the table before reloading because the current stat
 * depends on the base and step arrays.
 */
using UnityEngine;

public class GuardianManager : MonoBehaviour
{
	public GameObject[] bigGuardianAnim;

	public GameObject callEffect;

	public int detailViewGuardianNum;

	public int[] guardianBaseNum;

	public int[] guardianUpgradeNum;

	/// <summary>
	/// Cap per guardian; a guardian whose current stat reaches it counts as maxed for calls and for
	/// the list display.
	/// </summary>
	public int[] guardianMaxNum;

	public int[] guardianNowNum;

	private void BigGuardianInstantiate()
	{
	}

	public void RefreshGuardianData()
	{
		this.CsvDataLoad();
		this.ReloadGuardianData();
	}

	/// <summary>
	/// The current stat is base + step * (level - 1): base 10, step 2 and level 3 give 14; level 1
	/// gives the base, and an unsaved level 0 gives the base minus one step. Indices 0 to 6 are
	/// written, so bigGuardianAnim needs at least seven entries.
	/// </summary>
	public void ReloadGuardianData()
	{
		this.guardianNowNum = new int[this.bigGuardianAnim.Length];
		HeroInfoManager.Instance.guardianNowNum_1 = this.guardianBaseNum[0] + this.guardianUpgradeNum[0] * (StatController.instance.GetPrefsInt("guardian_1") - 1);
		this.guardianNowNum[0] = HeroInfoManager.Instance.guardianNowNum_1;
		HeroInfoManager.Instance.guardianNowNum_2 = this.guardianBaseNum[1] + this.guardianUpgradeNum[1] * (StatController.instance.GetPrefsInt("guardian_2") - 1);
		this.guardianNowNum[1] = HeroInfoManager.Instance.guardianNowNum_2;
		HeroInfoManager.Instance.guardianNowNum_3 = this.guardianBaseNum[2] + this.guardianUpgradeNum[2] * (StatController.instance.GetPrefsInt("guardian_3") - 1);
		this.guardianNowNum[2] = HeroInfoManager.Instance.guardianNowNum_3;
		HeroInfoManager.Instance.guardianNowNum_4 = this.guardianBaseNum[3] + this.guardianUpgradeNum[3] * (StatController.instance.GetPrefsInt("guardian_4") - 1);
		this.guardianNowNum[3] = HeroInfoManager.Instance.guardianNowNum_4;
		HeroInfoManager.Instance.guardianNowNum_5 = this.guardianBaseNum[4] + this.guardianUpgradeNum[4] * (StatController.instance.GetPrefsInt("guardian_5") - 1);
		this.guardianNowNum[4] = HeroInfoManager.Instance.guardianNowNum_5;
		HeroInfoManager.Instance.guardianNowNum_6 = this.guardianBaseNum[5] + this.guardianUpgradeNum[5] * (StatController.instance.GetPrefsInt("guardian_6") - 1);
		this.guardianNowNum[5] = HeroInfoManager.Instance.guardianNowNum_6;
		HeroInfoManager.Instance.guardianNowNum_7 = this.guardianBaseNum[6] + this.guardianUpgradeNum[6] * (StatController.instance.GetPrefsInt("guardian_7") - 1);
		this.guardianNowNum[6] = HeroInfoManager.Instance.guardianNowNum_7;
	}

	private void CsvDataLoad()
	{
		// Row i of the guardian table feeds index i, one row per entry of bigGuardianAnim; the
		// cells are cast directly to int.
		this.guardianBaseNum = new int[this.bigGuardianAnim.Length];
		for (int i = 0; i < this.bigGuardianAnim.Length; i++)
		{
			this.guardianBaseNum[i] = (int)CsvLoader.Instance.guardianData[i]["BaseData"];
		}
		this.guardianUpgradeNum = new int[this.bigGuardianAnim.Length];
		for (int j = 0; j < this.bigGuardianAnim.Length; j++)
		{
			this.guardianUpgradeNum[j] = (int)CsvLoader.Instance.guardianData[j]["UpgradeData"];
		}
		this.guardianMaxNum = new int[this.bigGuardianAnim.Length];
		for (int k = 0; k < this.bigGuardianAnim.Length; k++)
		{
			this.guardianMaxNum[k] = (int)CsvLoader.Instance.guardianData[k]["MaxData"];
		}
	}

	private void Start()
	{
		this.RefreshGuardianData();
	}

	private void Update()
	{
	}
}
