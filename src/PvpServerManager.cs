using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.Security.Cryptography;
using System.Linq;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using CodeStage.AntiCheat.ObscuredTypes;
#if UNITY_ANDROID
using SA.Common.Pattern;
#endif

public class PvpServerManager : MonoBehaviour {

	private ObscuredString ID = string.Empty;
	private ObscuredString GID = string.Empty;
	private int clearDungeon;
	private int randomFloorNum;
	
	private int pvpPlayTicket;
	
	public string[] rankerInfo;
	
	//SCRIPT
	private PvpManager pvpManagerScript;

	public static string getMD5(string value){
		UTF8Encoding ue = new UTF8Encoding();
		byte[] valueBytes = ue.GetBytes(value);
		MD5CryptoServiceProvider csp = new MD5CryptoServiceProvider();
		byte[] hashBytes = csp.ComputeHash(valueBytes);
		string hash = string.Empty;
		 
		for (int i = 0; i < hashBytes.Length; i++)
		{
		    hash += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		 
	    return hash.PadLeft(32, '0');
	}
	
	void Awake(){
		pvpManagerScript = GameObject.Find("PvpManager").GetComponent<PvpManager>();
	}
	
	void Start(){
		clearDungeon = StatController.instance.GetPrefsInt("ClearDungeonStage");
		PvpDataCheck();
	}
	
	public void PvpDataCheck(){
		GetAnroidID();
		StartCoroutine(PvpMemberDataUpload());
	}
	
	void GetAnroidID(){

		#if UNITY_ANDROID
		ID = GooglePlayManager.Instance.player.playerId;
		#endif
		
		
		#if UNITY_ANDROID
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
		GID = secure.CallStatic<string>("getString", contentResolver, "android_id");
		#endif
		
	}
	
	IEnumerator PvpMemberDataUpload(){
		
		StringBuilder pvpHeroSeat = new StringBuilder();
		for(int i=0;i<10;i++){
			if(i==9){
				pvpHeroSeat.Append(pvpManagerScript.pvpHeroMemberNum[i]);
			}else{
				pvpHeroSeat.Append(pvpManagerScript.pvpHeroMemberNum[i]+"|");
			}
		}
		string pvpHeroSeat_s = pvpHeroSeat.ToString();
		
		StringBuilder pvpHeroAttack = new StringBuilder();
		for(int i=0;i<10;i++){
			if(i==9){
				pvpHeroAttack.Append(pvpManagerScript.heroAttackNum[i]);
			}else{
				pvpHeroAttack.Append(pvpManagerScript.heroAttackNum[i]+"|");
			}
		}
		string pvpHeroAttack_s = pvpHeroAttack.ToString();
		
		StringBuilder pvpHeroEnergy = new StringBuilder();
		for(int i=0;i<10;i++){
			if(i==9){
				pvpHeroEnergy.Append(pvpManagerScript.heroEnergyNum[i]);
			}else{
				pvpHeroEnergy.Append(pvpManagerScript.heroEnergyNum[i]+"|");
			}
		}
		string pvpHeroEnergy_s = pvpHeroEnergy.ToString();
		
		StringBuilder pvpHeroSpeed = new StringBuilder();
		for(int i=0;i<10;i++){
			if(i==9){
				pvpHeroSpeed.Append(pvpManagerScript.heroSpeedNum[i]);
			}else{
				pvpHeroSpeed.Append(pvpManagerScript.heroSpeedNum[i]+"|");
			}
		}
		string pvpHeroSpeed_s = pvpHeroSpeed.ToString();
		
		string url = string.Format ("http://pvp-server.example/heroevo_pvp.php?Type={0}&ID={1}&ClearDungeon={2}&PvpHeroSeat={3}&PvpHeroAttack={4}&PvpHeroEnergy={5}&PvpHeroSpeed={6}&Key={7}",
			Uri.EscapeUriString("pvpmemberdata_upload"), Uri.EscapeUriString(ID), clearDungeon, Uri.EscapeUriString(pvpHeroSeat_s), Uri.EscapeUriString(pvpHeroAttack_s), Uri.EscapeUriString(pvpHeroEnergy_s), Uri.EscapeUriString(pvpHeroSpeed_s), getMD5("KEY_SALT_PLACEHOLDER"+ID+clearDungeon));
			WWW www = new WWW(url);
		yield return www;
		
		if(www.text == "insert_OK"){
			StartCoroutine(PvpPlayDataControl());
		}
		
		if(www.text == "update_OK"){
			StartCoroutine(PvpPlayDataControl());
		}
		
	}
	
	IEnumerator PvpPlayDataControl(){
		
		int playCount = HeroInfoManager.Instance.pvpPlayed;
		int ticketUsed = HeroInfoManager.Instance.ticketUsed;
		int getPvpScore = HeroInfoManager.Instance.pvpBattlePoint;
		int fireCharge = HeroInfoManager.Instance.fireCharge;
		int fireUsed = HeroInfoManager.Instance.fireCountReduce;
		
		string url = string.Format ("http://pvp-server.example/heroevo_pvp.php?Type_PvpPlay={0}&ID={1}&ClearDungeon={2}&PlayCount={3}&TicketUsed={4}&GetPvpScore={5}&FireCharge={6}&FireUsed={7}&Key={8}",
			Uri.EscapeUriString("pvpPlayData"), Uri.EscapeUriString(ID), clearDungeon, playCount, ticketUsed, getPvpScore, fireCharge, fireUsed, getMD5("KEY_SALT_PLACEHOLDER"+ID+clearDungeon));
		WWW www = new WWW(url);
		yield return www;
		
		if(www.text == "UserData_NO" || www.error != null){
		}else{
			if(www.text == "Key_Error"){
			}else{
				char delimiterChars = ';';
				string[] LoadData = www.text.Split(delimiterChars);
				HeroInfoManager.Instance.pvpNickNamePlayer = LoadData[0];
				pvpManagerScript.pvpPlayTicket = int.Parse(LoadData[1]);
				pvpManagerScript.pvpScore = int.Parse(LoadData[2]);
				HeroInfoManager.Instance.fireInfinite = int.Parse(LoadData[3]);
				HeroInfoManager.Instance.fireCount = int.Parse(LoadData[4]);
			}
		}
		
		// a failed request keeps the counts for the next send
		if(www.error == null){
			HeroInfoManager.Instance.pvpPlayed = 0;
			HeroInfoManager.Instance.pvpBattlePoint = 0;
			HeroInfoManager.Instance.fireCountReduce = 0;
			HeroInfoManager.Instance.fireCharge = 0;
			HeroInfoManager.Instance.ticketUsed = 0;
		}
		
		pvpManagerScript.UiInfoRefresh();
		pvpManagerScript.PlayBtSelection();
		RankingRefresh();
		StartCoroutine(PvpBattleStartSetting());
		StartCoroutine(RankingCheckPlayer());
		
		StartCoroutine(RewardReceive());
		
		pvpManagerScript.AutoPvpPlayRun();
	}
	
	// Opponent Search-------------------------------------------
	IEnumerator PvpBattleStartSetting(){
		
		pvpManagerScript.RandomNumGen();
		int randomSetNum = pvpManagerScript.randomNumSet;
		
		if(randomSetNum > 4){
			pvpManagerScript.RandomFloorNumGen();
			randomFloorNum = pvpManagerScript.randomFloorNumSet;
		}else{
			randomFloorNum = clearDungeon;
		}
		
		int matchingNum = randomFloorNum;
		if(matchingNum <= 0){
			matchingNum = clearDungeon;
		}
		
		Debug.Log("matchingNum : " + matchingNum);
		
		string url = string.Format ("http://pvp-server.example/heroevo_pvp.php?Type_BattleSetting={0}&ID={1}&ClearDungeon={2}&MatchingNum={3}&Key={4}",
			Uri.EscapeUriString("pvpBattleSetting"), Uri.EscapeUriString(ID), clearDungeon, matchingNum, getMD5("KEY_SALT_PLACEHOLDER"+ID+clearDungeon));
		WWW www = new WWW(url);
		yield return www;
		
		if(www.text == "UserData_NO"){
		}else{
			if(www.text == "Matching_Fail"){
				yield break;
			}
			if(www.text == "Key_Error" || www.error != null){
				yield break;
			}else{
				char delimiterChars = ';';
				string[] LoadData = www.text.Split(delimiterChars);
				HeroInfoManager.Instance.pvpNickNameOpp = LoadData[0];
				
				char delimiterChars2 = '|';

				string[] oppHero = LoadData[1].Split(delimiterChars2);
				HeroInfoManager.Instance.pvpOpponentHeroMemberNum = new int[10];
				for(int i=0;i<10;i++){
					HeroInfoManager.Instance.pvpOpponentHeroMemberNum[i] = int.Parse(oppHero[i]);
				}
				
				string[] oppAttack = LoadData[2].Split(delimiterChars2);
				HeroInfoManager.Instance.pvpOpponentHeroAttackNum = new int[10];
				for(int i=0;i<10;i++){
					HeroInfoManager.Instance.pvpOpponentHeroAttackNum[i] = int.Parse(oppAttack[i]);
				}
				
				string[] oppEnergy = LoadData[3].Split(delimiterChars2);
				HeroInfoManager.Instance.pvpOpponentHeroEnergyNum = new int[10];
				for(int i=0;i<10;i++){
					HeroInfoManager.Instance.pvpOpponentHeroEnergyNum[i] = int.Parse(oppEnergy[i]);
				}
				
				string[] oppSpeed = LoadData[4].Split(delimiterChars2);
				HeroInfoManager.Instance.pvpOpponentHeroSpeedNum = new float[10];
				for(int i=0;i<10;i++){
					HeroInfoManager.Instance.pvpOpponentHeroSpeedNum[i] = float.Parse(oppSpeed[i]);
				}
				
				HeroInfoManager.Instance.pvpScoreOpp = int.Parse(LoadData[5]);
				
				
				StartCoroutine(RankingCheckOpp());
			}
		}
	}
	
	//Ranking----------------------------------------
	public void RankingRefresh(){
		StartCoroutine(RankingReceive());
	}

	IEnumerator RankingReceive(){
		string url = string.Format ("http://pvp-server.example/heroevo_pvp.php?Type_Ranking={0}&ID={1}&Key={2}",
			Uri.EscapeUriString("pvpranking_receive"), Uri.EscapeUriString(ID), getMD5("KEY_SALT_PLACEHOLDER"+ID+clearDungeon));
		WWW www = new WWW(url);
		yield return www;
		
		if(www.text == "Ranker_NO"){
		}else{
			if(www.text == "Key_Error"){
				yield break;
			}
			char delimiterChars = '#';
			rankerInfo = www.text.Split(delimiterChars);
		}
	}
	
	IEnumerator RankingCheckPlayer(){
		int playerPvpScoreNum = pvpManagerScript.pvpScore;
		
		string url = string.Format ("http://pvp-server.example/heroevo_pvp.php?Type_OppRanking={0}&PlayerPvpScore={1}",
			Uri.EscapeUriString("myranking"), playerPvpScoreNum);
		WWW www = new WWW(url);
		yield return www;
		
		if(www.error != null){
			yield break;
		}
		HeroInfoManager.Instance.pvpRankingPlayer = int.Parse(www.text);
		pvpManagerScript.myRankingLabel.text = GetCommaText(HeroInfoManager.Instance.pvpRankingPlayer);
	}
	
	IEnumerator RankingCheckOpp(){
		int oppPvpScoreNum = HeroInfoManager.Instance.pvpScoreOpp;
		
		string url = string.Format ("http://pvp-server.example/heroevo_pvp.php?Type_OppRanking={0}&OppPvpScore={1}",
			Uri.EscapeUriString("oppranking"), oppPvpScoreNum);
		WWW www = new WWW(url);
		yield return www;
		
		if(www.error != null){
			yield break;
		}
		HeroInfoManager.Instance.pvpRankingOpp = int.Parse(www.text);
	}
	
	//commaText
	public string GetCommaText(int number)  {  
    	return string.Format("{0:#,###}", number);
	}
	
	//Reward----------------------------------------

	IEnumerator RewardReceive(){
		
		string url = string.Format ("http://pvp-server.example/heroevo_pvp.php?Type_Reward={0}&ID={1}&ClearDungeon={2}&Key={3}",
		Uri.EscapeUriString("pvprankingreward_receive"), Uri.EscapeUriString(ID), clearDungeon, getMD5("KEY_SALT_PLACEHOLDER"+ID+clearDungeon));
		WWW www = new WWW(url);
		yield return www;
		
		Debug.Log (www.text);
		
		if(www.text != string.Empty && www.text != null){
			char delimiterChars = ';';
			string[] LoadData = www.text.Split(delimiterChars);
			int rubyNum = int.Parse(LoadData[0]);
			int stoneNum = int.Parse(LoadData[1]);
			
			CoinManager.Instance.AddRubys(rubyNum);
			CoinManager.Instance.AddStones(stoneNum);
		}
	}
	
	void Update(){
	}
	
}
