/*
 * Runs the guardian call flow in three parts. A confirmation popup needs 200 rubies and at least
 * one unmaxed guardian among the first five. A call raises a random unmaxed guardian's level. A
 * detail view spawns the large guardian model. After a call, the manager's data is refreshed
 * before every tagged list row reloads, so the rows read the new values.
 */
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections;
using UnityEngine;

public class GuardianPopUp : MonoBehaviour
{
	public GameObject detailPopUp;

	public GameObject calledGuardianInfo;

	public GameObject messagePopUp;

	public UILabel detailGuardianName;

	public UILabel detailGuardianInfo;

	private int detailViewGuardianNum;

	private int callResultGuardianNum;

	/// <summary>
	/// Set to 5 in OnEnable; only the first five guardians are checked for availability.
	/// </summary>
	private int guardianAmount;

	private GameObject[] guardianListObject;

	private GuardianManager guardianManagerScript;

	private void Awake()
	{
	}

	public void ClickCallButton()
	{
		this.PurchaseCheckPopupClose();
		int guardianIndex = 0;
		// Stops at the first guardian below its cap; if all five are capped nothing is called,
		// which also keeps GuardianCall's retry loop from running with no valid pick.
		while (guardianIndex < this.guardianAmount)
		{
			if (this.guardianManagerScript.guardianNowNum[guardianIndex] >= this.guardianManagerScript.guardianMaxNum[guardianIndex])
			{
				guardianIndex++;
			}
			else
			{
				this.GuardianCall();
				SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
				break;
			}
		}
	}

	private IEnumerator DetailPopUpOpen(int guardianCallNum)
	{
		UnityEngine.Object.Instantiate(this.guardianManagerScript.callEffect, new Vector3(0f, 0f, -2f), Quaternion.identity);
		SoundManager.Instance.PlaySound(SoundManager.Instance.guardianCallClip);
		this.detailPopUp.SetActive(true);
		this.detailGuardianName.text = ScriptLocalization.Get(string.Concat("Guardian/guardianName", guardianCallNum.ToString()));
		this.detailGuardianInfo.text = ScriptLocalization.Get(string.Concat("Guardian/guardianStory", guardianCallNum.ToString()));
		yield return new WaitForSeconds(0.7f);
		// Guardian 7 gets its own placement and every other guardian uses the shared offset; index
		// guardianCallNum - 1 selects its prefab.
		Vector3 position = (guardianCallNum == 7 ? new Vector3(0f, -0.27f, -1f) : new Vector3(-0.1f, -0.2f, -1f));
		UnityEngine.Object.Instantiate(this.guardianManagerScript.bigGuardianAnim[guardianCallNum - 1], position, Quaternion.identity);
		this.calledGuardianInfo.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		SoundManager.Instance.PlaySound(SoundManager.Instance.guardianCallResultClip);
	}

	public void DetailPopUpClose()
	{
		// Only one object with the tag is found and destroyed per call.
		UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("big_guardian"));
		this.detailPopUp.SetActive(false);
		this.calledGuardianInfo.SetActive(false);
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	public void DetailPopUpOpenFromList(int guardianCallNum)
	{
		this.detailPopUp.SetActive(true);
		this.detailGuardianName.text = ScriptLocalization.Get(string.Concat("Guardian/guardianName", guardianCallNum.ToString()));
		this.detailGuardianInfo.text = ScriptLocalization.Get(string.Concat("Guardian/guardianStory", guardianCallNum.ToString()));
		Vector3 position = (guardianCallNum == 7 ? new Vector3(0f, -0.3f, -1f) : new Vector3(-0.1f, -0.23f, -1f));
		UnityEngine.Object.Instantiate(this.guardianManagerScript.bigGuardianAnim[guardianCallNum - 1], position, Quaternion.identity);
		this.calledGuardianInfo.SetActive(true);
	}

	private void GuardianCall()
	{
		bool searching = true;
		while (searching)
		{
			// Integer Random.Range excludes the upper bound, so picks run from 1 to 5; a capped
			// pick loops to draw again.
			int guardianNum = UnityEngine.Random.Range(1, 6);
			UnityEngine.Debug.Log(string.Concat("Random Guardian Num : ", guardianNum));
			if (this.guardianManagerScript.guardianNowNum[guardianNum - 1] < this.guardianManagerScript.guardianMaxNum[guardianNum - 1])
			{
				StatController.instance.SetPrefs(string.Concat("guardian_", guardianNum.ToString()), StatController.instance.GetPrefsInt(string.Concat("guardian_", guardianNum.ToString())) + 1);
				// Refreshing before the list reload and the popup means both read the raised
				// level; rubies are removed here, not when the confirmation opens.
				this.guardianManagerScript.RefreshGuardianData();
				CoinManager.Instance.RemoveRubys(200);
				base.StartCoroutine(this.DetailPopUpOpen(guardianNum));
				for (int i = 0; i < this.guardianListObject.Length; i++)
				{
					this.guardianListObject[i].SendMessage("ListInfoLoad");
				}
				searching = false;
				break;
			}
			else
			{
				UnityEngine.Debug.Log("Restart Guardian Call!");
			}
		}
		UnityEngine.Debug.Log("------ End Guardian Call!--------");
	}

	public void PurchaseCheckPopupClose()
	{
		this.messagePopUp.SetActive(false);
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	public void PurchaseCheckPopupOpen()
	{
		// With fewer than 200 rubies, or with all five guardians capped, no confirmation appears,
		// but the button sound still plays.
		if (CoinManager.Instance.Rubys >= 200)
		{
			int guardianIndex = 0;
			while (guardianIndex < this.guardianAmount)
			{
				if (this.guardianManagerScript.guardianNowNum[guardianIndex] >= this.guardianManagerScript.guardianMaxNum[guardianIndex])
				{
					guardianIndex++;
				}
				else
				{
					this.messagePopUp.SetActive(true);
					break;
				}
			}
		}
		else
		{
			UnityEngine.Debug.Log("Loss Ruby~~!!");
		}
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	private void OnEnable()
	{
		this.guardianManagerScript = GameObject.Find("GuardianManager").GetComponent<GuardianManager>();
		this.guardianAmount = 5;
		// Only list rows that are active when this runs are collected, since
		// FindGameObjectsWithTag skips inactive objects.
		this.guardianListObject = GameObject.FindGameObjectsWithTag("guardian_list");
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
