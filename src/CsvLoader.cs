/*
 * Loads nine data tables once, in Awake of a single persistent instance, and exposes each one as a
 * list of rows. Each row is a dictionary from string keys to values, for other code to read.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvLoader : MonoBehaviour
{
	public static CsvLoader Instance;

	//멘스 스탯.
	public int monPowerCsv;
	public float monSpeedCsv;
	public int monEnergyCsv;

	//슬라임 스탯.
	public int slimePowerCsv;
	public float slimeSpeedCsv;
	public int slimeEnergyCsv;

	public List<Dictionary<string, object>> monData;
	public List<Dictionary<string, object>> heroData;
	public List<Dictionary<string, object>> levelUpData;
	public List<Dictionary<string, object>> itemsData;
	public List<Dictionary<string, object>> powerupData;
	public List<Dictionary<string, object>> guardianData;
	public List<Dictionary<string, object>> bossData;
	public List<Dictionary<string, object>> rareHeroData;
	public List<Dictionary<string, object>> godMonsterData;
	
	/// <summary>
	/// Loading in Awake has the tables ready before the Start methods of objects in the same scene
	/// run.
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

		CsvDataLoading();
	}

	void Start()
	{
	}

	/// <summary>
	/// Each field is replaced by a fresh read, so calling this again reloads every table; each
	/// string passed is the name CSVReader.Read is given.
	/// </summary>
	public void CsvDataLoading()
	{
		monData = CSVReader.Read("monsterinfo");
		heroData = CSVReader.Read("heroinfo");
		levelUpData = CSVReader.Read("levelupinfo");
		itemsData = CSVReader.Read("iteminfo");
		powerupData = CSVReader.Read("powerupinfo");
		guardianData = CSVReader.Read("guardianinfo");
		bossData = CSVReader.Read("bossinfo");
		rareHeroData = CSVReader.Read("rareheroinfo");
		godMonsterData = CSVReader.Read("godmonsterinfo");
	}
}
