/*
 * Fills one guardian row from its saved level and the GuardianManager stat arrays, then shows a
 * locked, maxed or upgradeable display; clicking an owned row opens its detail popup. ListInfoLoad
 * runs on enable and on start, and GuardianPopUp also triggers it by name after a call, so the row
 * refreshes whenever the manager's arrays change.
 */
using I2.Loc;
using UnityEngine;

public class GuardianListItem : MonoBehaviour
{
	public UISprite guardianSprite;

	/// <summary>
	/// One-based guardian number; it selects the saved level key, the sprite, the localization keys
	/// and the array index guardianListNum - 1.
	/// </summary>
	public int guardianListNum;

	private int guardianLevel;

	public UILabel guardianNameLabel;

	public UILabel guardianInfoLabel;

	public UILabel nowNumLabel;

	public UILabel upgradeNumLabel;

	private int nowItemStatNum;

	private int upgradeItemStatNum;

	public UILabel nowLevelLabel;

	public GameObject maxLevelInfo;

	public UILabel maxLevelInfoLabel;

	private int maxItemStatNum;

	public UILabel beforePurchase;

	public GameObject itemInfo;

	private GuardianManager guardianManagerScript;

	private GuardianPopUp guardianPopUpScript;

	private void ListInfoLoad()
	{
		// A level of 0 means the guardian is not yet obtained; it drives the gray sprite and the
		// locked panel, and it disables clicks.
		this.guardianLevel = StatController.instance.GetPrefsInt(string.Concat("guardian_", this.guardianListNum.ToString()));
		this.guardianSprite.spriteName = string.Concat("guardian_img_gray", this.guardianListNum.ToString());
		if (this.guardianLevel != 0)
		{
			this.guardianSprite.spriteName = string.Concat("guardian_img", this.guardianListNum.ToString());
		}
		this.guardianNameLabel.text = ScriptLocalization.Get(string.Concat("Guardian/guardianName", this.guardianListNum.ToString()));
		this.guardianInfoLabel.text = ScriptLocalization.Get(string.Concat("Guardian/guardianInfo", this.guardianListNum.ToString()));
		this.nowLevelLabel.text = this.guardianLevel.ToString();
		// Every case from 1 to 7 does the same lookup; any other number leaves both stat fields at
		// their previous values. Example: with a current value of 10 and an upgrade step of 2, the
		// labels show 10 and 12.
		switch (this.guardianListNum)
		{
			case 1:
			{
				this.nowItemStatNum = this.guardianManagerScript.guardianNowNum[this.guardianListNum - 1];
				this.upgradeItemStatNum = this.nowItemStatNum + this.guardianManagerScript.guardianUpgradeNum[this.guardianListNum - 1];
				break;
			}
			case 2:
			{
				this.nowItemStatNum = this.guardianManagerScript.guardianNowNum[this.guardianListNum - 1];
				this.upgradeItemStatNum = this.nowItemStatNum + this.guardianManagerScript.guardianUpgradeNum[this.guardianListNum - 1];
				break;
			}
			case 3:
			{
				this.nowItemStatNum = this.guardianManagerScript.guardianNowNum[this.guardianListNum - 1];
				this.upgradeItemStatNum = this.nowItemStatNum + this.guardianManagerScript.guardianUpgradeNum[this.guardianListNum - 1];
				break;
			}
			case 4:
			{
				this.nowItemStatNum = this.guardianManagerScript.guardianNowNum[this.guardianListNum - 1];
				this.upgradeItemStatNum = this.nowItemStatNum + this.guardianManagerScript.guardianUpgradeNum[this.guardianListNum - 1];
				break;
			}
			case 5:
			{
				this.nowItemStatNum = this.guardianManagerScript.guardianNowNum[this.guardianListNum - 1];
				this.upgradeItemStatNum = this.nowItemStatNum + this.guardianManagerScript.guardianUpgradeNum[this.guardianListNum - 1];
				break;
			}
			case 6:
			{
				this.nowItemStatNum = this.guardianManagerScript.guardianNowNum[this.guardianListNum - 1];
				this.upgradeItemStatNum = this.nowItemStatNum + this.guardianManagerScript.guardianUpgradeNum[this.guardianListNum - 1];
				break;
			}
			case 7:
			{
				this.nowItemStatNum = this.guardianManagerScript.guardianNowNum[this.guardianListNum - 1];
				this.upgradeItemStatNum = this.nowItemStatNum + this.guardianManagerScript.guardianUpgradeNum[this.guardianListNum - 1];
				break;
			}
		}
		this.nowNumLabel.text = this.nowItemStatNum.ToString();
		this.upgradeNumLabel.text = this.upgradeItemStatNum.ToString();
		this.maxItemStatNum = this.guardianManagerScript.guardianMaxNum[this.guardianListNum - 1];
		// Exactly one of the three panels is left active; the maxed check compares the current
		// stat against the manager's cap for this index.
		if (this.guardianLevel == 0)
		{
			this.beforePurchase.gameObject.SetActive(true);
			this.maxLevelInfo.SetActive(false);
			this.itemInfo.SetActive(false);
		}
		else if (this.nowItemStatNum >= this.maxItemStatNum)
		{
			this.beforePurchase.gameObject.SetActive(false);
			this.maxLevelInfo.SetActive(true);
			this.itemInfo.SetActive(false);
			this.maxLevelInfoLabel.text = this.maxItemStatNum.ToString();
		}
		else
		{
			this.beforePurchase.gameObject.SetActive(false);
			this.maxLevelInfo.SetActive(false);
			this.itemInfo.SetActive(true);
		}
	}

	private void OnClick()
	{
		// Unowned rows ignore clicks, so the detail popup only opens for guardians that have a
		// level.
		if (this.guardianLevel != 0)
		{
			this.guardianPopUpScript.DetailPopUpOpenFromList(this.guardianListNum);
		}
	}

	private void OnEnable()
	{
		// References are found here rather than in Start because OnEnable runs first and
		// immediately needs the manager's arrays.
		this.guardianManagerScript = GameObject.Find("GuardianManager").GetComponent<GuardianManager>();
		this.guardianPopUpScript = GameObject.Find("Pop_Guardian").GetComponent<GuardianPopUp>();
		this.ListInfoLoad();
	}

	private void Start()
	{
		this.ListInfoLoad();
	}

	private void Update()
	{
	}
}
