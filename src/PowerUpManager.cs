using UnityEngine;

/// <summary>
/// Power up manager.
/// 
/// 파워업 아이템 리스트의 정보를 Prefs에서 가져오고, GameObject에 적용하는 명령
/// 
/// Last modified - 2016.09
/// </summary>
public class PowerUpManager : MonoBehaviour {

    public int[] powerUpBaseNum;
    public int[] powerUpUpgradeNum;
    public int[] powerUpMaxNum;
    public int[] baseCostNum;
    public int[] addCostNum;

    private int itemListAmount;

	// Use this for initialization
	void Start () {

        // Rows 0 to 6 of powerupData map to weapon, armor, boot, shield, ring, arrow and gold, in
        // the order ReloadPowerUpData uses. powerupData needs at least seven rows.
        itemListAmount = 7;

        //CSV파일에서 다른 스크립트에게 전달할 Data 가져옴
        CsvDataLoad();

        //다른 스크립트들이 powerUpUI상황에 따라 Data를 가져가므로, 시작하기 전에 미리 Reload해줌.
        //Jan 20 2017: 현재 lvl에 따라서 데미지 계산도 불러오게 변경했으므로 필수
        ReloadPowerUpData();
	}

    //2016.10 Inst: 계산식 수식에 맞춰서 key값을 넣어줄 수 있도록, CSV를 어레이 형태로 가져옴.
    private void CsvDataLoad()
    {
        //powerUp의 기본 수치-캐릭터 스텟의 초기값.
        powerUpBaseNum = new int[itemListAmount];

        for (int i = 0; i < itemListAmount; i++)
        {
            // Each row must hold BaseData, UpgradeData, MaxData, BaseCost and AddCost values that
            // cast to int.
            powerUpBaseNum[i] = (int)CsvLoader.Instance.powerupData[i]["BaseData"];
        }
        
        //powerUp의 증가수치
        powerUpUpgradeNum = new int[itemListAmount];

        for (int i = 0; i < itemListAmount; i++)
        {
            powerUpUpgradeNum[i] = (int)CsvLoader.Instance.powerupData[i]["UpgradeData"];
        }

        //powerUp의 최대수치
        powerUpMaxNum = new int[itemListAmount];

        for (int i = 0; i < itemListAmount; i++)
        {
            powerUpMaxNum[i] = (int)CsvLoader.Instance.powerupData[i]["MaxData"];
        }

        //Cost의 첫번째 값. 최초 구매하는 비용을 결정함.
        baseCostNum = new int[itemListAmount];

        for (int i = 0; i < itemListAmount; i++)
        {
            baseCostNum[i] = (int)CsvLoader.Instance.powerupData[i]["BaseCost"];
        }

        //Cost가 Level에 따라서 증가하는 값.
        addCostNum = new int[itemListAmount];

        for (int i = 0; i < itemListAmount; i++)
        {
            addCostNum[i] = (int)CsvLoader.Instance.powerupData[i]["AddCost"];
        }

    }

    //2016.09
    //Cost 계산식은 PowerUpItemList script에 있음.
    public void ReloadPowerUpData()
    {
        // This uses the same formula as PowerUpItemList: level 1 gives the base value, and each
        // level adds one upgrade step. Level 0 gives the base minus one step.
        int weaponLV = StatController.instance.GetPrefsInt("powerup_weapon");
        HeroInfoManager.Instance.powerUpNowNum_Weapon = powerUpBaseNum[0] + (powerUpUpgradeNum[0] * (weaponLV - 1));
        
        int armorLV = StatController.instance.GetPrefsInt("powerup_armor");
        HeroInfoManager.Instance.powerUpNowNum_Armor = powerUpBaseNum[1] + (powerUpUpgradeNum[1] * (armorLV - 1));
        
        int bootLV = StatController.instance.GetPrefsInt("powerup_boot");
        HeroInfoManager.Instance.powerUpNowNum_Boot = powerUpBaseNum[2] + (powerUpUpgradeNum[2] * (bootLV - 1));
        
        int shieldLV = StatController.instance.GetPrefsInt("powerup_shield");
        HeroInfoManager.Instance.powerUpNowNum_Shield = powerUpBaseNum[3] + (powerUpUpgradeNum[3] * (shieldLV - 1));
        
        int ringLV = StatController.instance.GetPrefsInt("powerup_ring");
        HeroInfoManager.Instance.powerUpNowNum_Ring = powerUpBaseNum[4] + (powerUpUpgradeNum[4] * (ringLV - 1));       

        int arrowLV = StatController.instance.GetPrefsInt("powerup_arrow");
        HeroInfoManager.Instance.powerUpNowNum_Arrow = powerUpBaseNum[5] + (powerUpUpgradeNum[5] * (arrowLV - 1));
        
        int goldLV = StatController.instance.GetPrefsInt("powerup_gold");
        HeroInfoManager.Instance.powerUpNowNum_Gold = powerUpBaseNum[6] + (powerUpUpgradeNum[6] * (goldLV - 1));
    }

    // Update is called once per frame
    void Update () {
	
	}
}
