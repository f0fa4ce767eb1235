/*
 * Keeps the coin, ruby and stone balances for the whole game in one persistent instance, held as
 * obscured ints and loaded from ObscuredPrefs in Awake. Each add or remove changes a balance,
 * saves it through StatController under the matching key and raises the matching static event with
 * the new value. A cheating detector started in Start quits the application when it fires.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;


public class CoinManager : MonoBehaviour
{
	[SerializeField] const string COINS = "SavedGold";

	const string RUBYS = "SavedRuby";

	const string STONES = "SavedStone";
	
	public static CoinManager Instance;

	private bool cheaterDetected;

	public string purchaseCostType;
	public string purchaseItemName;
	public int purchaseCostAmount;
	public int purchaseItemNum;
	
	/// <summary>
	/// Starting with an empty delegate means raising the event with no subscribers does not throw.
	/// </summary>
	public static event Action<ObscuredInt> CoinsUpdated = delegate { };

	public static event Action<ObscuredInt> RubysUpdated = delegate { };

	public static event Action<ObscuredInt> StonesUpdated = delegate { };
	

	public ObscuredInt Coins { get; private set; }

	public ObscuredInt Rubys { get; private set; }
	
	public ObscuredInt Stones { get; private set; }
	
	
	/// <summary>
	/// The first instance is kept across scene loads, and any later copy destroys its own object.
	/// </summary>
	void Awake()
	{
		if (Instance)
			DestroyImmediate(gameObject);
		else 
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		AddSaveDataCheck();
		Reset();
	}

	private void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
	}

	private void OnCheaterDetected()
	{
		Application.Quit();
	}
	
	private void AddSaveDataCheck()
	{
		// A new save starts with 80 stones; an existing save keeps its value.
		if(!ObscuredPrefs.HasKey(STONES))
		{
			ObscuredPrefs.SetInt(STONES, 80);
		}
	}

	public void Reset()
	{
		Coins = ObscuredPrefs.GetInt(COINS);
		Rubys = ObscuredPrefs.GetInt(RUBYS);
		Stones = ObscuredPrefs.GetInt(STONES);
	}
	
	
	public void AddCoins(ObscuredInt amount)
	{
		// Adding is skipped, with no save and no event, once the balance is 2,000,000,000 or more;
		// below that, the whole amount is added.
		if(Coins < 2000000000)
		{
			Coins += amount;
			StatController.instance.SetPrefs (COINS, Coins);
			CoinsUpdated(Coins);
		}
	}
	
	/// <summary>
	/// No balance check is made here; the amount is subtracted as given.
	/// </summary>
	public void RemoveCoins(ObscuredInt amount)
	{
		Coins -= amount;
		StatController.instance.SetPrefs (COINS, Coins);
		CoinsUpdated(Coins);
	}

	public void AddRubys(ObscuredInt amount)
	{
		Rubys += amount;
		StatController.instance.SetPrefs (RUBYS, Rubys);
		RubysUpdated(Rubys);
	}
	
	public void RemoveRubys(ObscuredInt amount)
	{
		Rubys -= amount;
		StatController.instance.SetPrefs (RUBYS, Rubys);
		RubysUpdated(Rubys);
	}

	public void AddStones(ObscuredInt amount)
	{
		Stones += amount;
		StatController.instance.SetPrefs (STONES, Stones);

		StonesUpdated(Stones);
	}
	
	public void RemoveStones(ObscuredInt amount)
	{
		Stones -= amount;
		StatController.instance.SetPrefs (STONES, Stones);

		StonesUpdated(Stones);
	}

	/// <summary>
	/// Deducts purchaseCostAmount from coins when purchaseCostType is carrot, or from rubys when it
	/// is ruby; any other type deducts nothing. The purchase fields must be set before this call.
	/// </summary>
	public void ActivationAction()
	{
		if(purchaseCostType == "carrot")
		{
			RemoveCoins(purchaseCostAmount);
		}
		else if(purchaseCostType == "ruby")
		{
			RemoveRubys(purchaseCostAmount);
		}
		switch(purchaseItemName)
		{
			case "CollectItem":
				break;
			case "ActivationItem":
				break;
		}	
	}

	void Update()
	{
	}

}
