/*
 * Keeps one persistent instance whose MissionDataSave adds points to a mission's NowAchiv pref,
 * the current count that MissionItemList reads.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MissionManager : MonoBehaviour {

	public static MissionManager Instance;

	void Awake()
	{
		if (Instance)
			DestroyImmediate(gameObject);
		else 
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start()
	{

	}

	public void MissionDataSave(string missionName, int getMissionPoint)
	{
		int nowAchive = StatController.instance.GetPrefsInt(missionName + "NowAchiv");
		// For example, a count of 4 plus 3 points saves 7.
		int setAchive = nowAchive + getMissionPoint;
		StatController.instance.SetPrefs(missionName + "NowAchiv", setAchive);
	}


	void Update()
	{
		
	}
}
