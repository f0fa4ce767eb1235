using UnityEngine;

/// <summary>
/// Power up item list.
/// powerUp을 구매하고, 구입한 정보를 저장합니다.
/// NGUI로 예상 스탯, 보유 스탯, 구입 버튼을 만듭니다.
/// </summary>
public class PowerUpItemList : MonoBehaviour {

    //힐 몇번 구현할건지 세는거임 -1로 되어있어서 +1해줘야함.(확인: if powerUpListNum ==0 인 상황. = 0번쨰 힐팩. = 실제로는 1)
    public int powerUpListNum;

    //가격 타입 설정
    public string powerUpListName;
    public string powerUpNumDataType;
    private int powerUpLevelNum;
    public string purchsePointType;


    //템플릿이 가져오는 이미지. NGUI로 세팅
    public UISprite powerupListIcon;

    public UILabel powerupListName;
    public UILabel powerupListInfo;

    //비용 아이콘이 가져오는 이미지. NGUI로 세팅 - sprite 직접 바꾸기
    public UISprite costTypeIcon;

    public UILabel beforePurchase;

    //보유 스탯 -> 예상 스탯에서 스탯 value를 +로 연결해서 표시.
    //ex) 공격력 : 20 -> 40 <-- 이런식으로.
    public GameObject itemInfo;
    public GameObject purchaseBtObject;
    public GameObject maxLevelInfo;
    public UILabel maxLevelInfoLabel;
    public UILabel nowNumLabel;
    public UILabel upgradeNumLabel;
    public UILabel upgradeCostLabel;

    int baseData = 0;      //해당 스탯의 기본치
    int upgradeData = 0;    //해당 스텟이 아이템 구입할 때마다 증가시키는 수치
    int maxData = 0;        //해당 스텟의 최대치
    float maxFloatData = 0;

    int baseCost = 0;       //기본 코스트
    int addCost = 0;        //추가 코스트
    int nowCost = 0;        //현재 코스트
    int nowItemStatNum = 0;         //현재 아이템 스탯
    int upgradeItemStatNum = 0;     //구입했을 때 아이템 스탯

    //2016.10 Inst: Level up예정된 powerup의 필요 재화량 표시
    PowerUpManager powerUpManagerScript;
    NavigationManager navigationManagerScript;

    /// <summary>
    /// On the first activation both OnEnable and Start run, so the data is reloaded twice; each
    /// pass only rereads saved data and labels.
    /// </summary>
    void OnEnable()
    {
        powerUpManagerScript = GameObject.Find("PowerUpManager").GetComponent<PowerUpManager>();
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();

        RefreshFunction();
        TextInfoLabelLoad();
    }

    // Use this for initialization
    void Start () {
        RefreshFunction();
        TextInfoLabelLoad();
    }

    private void RefreshFunction()
    {
        BaseDataLoad();
        RefreshItemListInfo();
    }

    private void TextInfoLabelLoad()
    {
        // Localization keys and the icon sprite name are built from powerUpListNum, so entries
        // such as "PowerUp/equipment_name3" and "powerup_icon3" must exist for each number used.
        powerupListName.text = I2.Loc.ScriptLocalization.Get("PowerUp/equipment_name" + powerUpListNum.ToString());
        powerupListInfo.text = I2.Loc.ScriptLocalization.Get("PowerUp/equipment_info" + powerUpListNum.ToString());
        powerupListIcon.spriteName = "powerup_icon" + powerUpListNum.ToString();

        // Any value other than "gold" shows the ruby icon, but a cost is worked out only for
        // "gold" or "ruby".
        if (purchsePointType == "gold")       //가격 타입이 골드일 때
        {
            costTypeIcon.spriteName = "icon_small_gold";
        }
        else                                     //가격 타입이 루비일 때
        {
            costTypeIcon.spriteName = "icon_small_ruby";
        }
    }

    //2016.09 Inst: PowerUpManager로 통합된 기초 Data 가져오기
    private void BaseDataLoad()
    {
        // Here powerUpListNum is 1-based: item 1 reads index 0. PowerUpManager must have filled
        // its arrays before this runs.
        baseData = powerUpManagerScript.powerUpBaseNum[powerUpListNum - 1];
        upgradeData = powerUpManagerScript.powerUpUpgradeNum[powerUpListNum - 1];
        maxData = powerUpManagerScript.powerUpMaxNum[powerUpListNum - 1];
        baseCost = powerUpManagerScript.baseCostNum[powerUpListNum - 1];
        addCost = powerUpManagerScript.addCostNum[powerUpListNum - 1];
    }

    private void RefreshItemListInfo()
    {
        // A saved level of 0 is treated below as not yet bought.
        powerUpLevelNum = StatController.instance.GetPrefsInt("powerup_" + powerUpListName);

        // A name not listed here leaves the now and next stat values from the last refresh.
        switch (powerUpListName)
        {
            case "weapon":
                // Level 1 gives baseData, and each further level adds upgradeData. For example,
                // base 20, upgrade 20, level 3 gives 60, shown as 60 -> 80. This must match
                // PowerUpManager.ReloadPowerUpData.
                HeroInfoManager.Instance.powerUpNowNum_Weapon = baseData + (upgradeData * (powerUpLevelNum - 1));
                nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Weapon;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;
            case "armor":
                HeroInfoManager.Instance.powerUpNowNum_Armor = baseData + (upgradeData * (powerUpLevelNum -1));
                nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Armor;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;
            case "boot":
                HeroInfoManager.Instance.powerUpNowNum_Boot = baseData + (upgradeData * (powerUpLevelNum - 1));
                nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Boot;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;
            case "shield":
                HeroInfoManager.Instance.powerUpNowNum_Shield = baseData + (upgradeData * (powerUpLevelNum - 1));
                nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Shield;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;
            case "ring":
                HeroInfoManager.Instance.powerUpNowNum_Ring = baseData + (upgradeData * (powerUpLevelNum - 1));
                nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Ring;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;
            case "arrow":
                HeroInfoManager.Instance.powerUpNowNum_Arrow = baseData + (upgradeData * (powerUpLevelNum - 1));
                nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Arrow;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;
            case "gold":
                HeroInfoManager.Instance.powerUpNowNum_Gold = baseData + (upgradeData * (powerUpLevelNum - 1));
                nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Gold;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;
            default:
                break;
        }

        nowNumLabel.text = nowItemStatNum.ToString();
        upgradeNumLabel.text = upgradeItemStatNum.ToString();

        if (powerUpLevelNum == 0)            //최초 구매하지 않은 상태
        {
            beforePurchase.gameObject.SetActive(true);
            maxLevelInfo.SetActive(false);
            itemInfo.SetActive(false);
        }
        else if (nowItemStatNum == maxData)
        {
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(true);
            itemInfo.SetActive(false);
            // Only this branch changes the purchase button; the other states leave it as it is.
            purchaseBtObject.SetActive(false);
        }
        else
        {
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(false);
            itemInfo.SetActive(true);
        }


        // Level 0 costs baseCost, the same as level 1.
        if (powerUpLevelNum == 0)        //스텟 레벨에 따른 비용 설정
        {
            nowCost = baseCost;
        }
        else if (purchsePointType == "gold" && powerUpLevelNum != 0)
        {
            //Cost계산 부분
            nowCost = baseCost + (addCost * (powerUpLevelNum - 1) * powerUpLevelNum);
        }
        else if (purchsePointType == "ruby" && powerUpLevelNum != 0)
        {
            // The ruby cost grows linearly. With the same numbers, level 3 gives 100 + 50*2 = 200.
            nowCost = baseCost + (addCost * (powerUpLevelNum - 1));
        }

        upgradeCostLabel.text = (nowCost).ToString();
        maxLevelInfoLabel.text = (maxData).ToString();
    }

    //NGUI 버튼 호출 - Purchase
    public void PurchseItem()
    {
        // A balance equal to the cost is enough. Currency is removed before the new level is
        // saved.
        if ((nowCost <= CoinManager.Instance.Coins) && purchsePointType == "gold")     //현재 코인이 파워업 코스트 보다 많고, 가격 타입이 골드일때
        {
            CoinManager.Instance.RemoveCoins(nowCost);
            PurchaseAction();
        }
        else if ((nowCost <= CoinManager.Instance.Rubys) && purchsePointType == "ruby")   //현재 코인이 파워업 코스트 보다 많고, 가격 타입이 루비일 때
        {
            CoinManager.Instance.RemoveRubys(nowCost);
            PurchaseAction();
        }
        else
        {
            Debug.Log("No Points~~!!!");
            SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        }
    }

    private void PurchaseAction()
    {
        // The next level is saved first, and RefreshFunction then rereads it, so labels and
        // nowCost show the new level before the main screen updates.
        int nowStatNum = powerUpLevelNum;
        int newStatNum = nowStatNum + 1;

        // This key is the same one read in RefreshItemListInfo and PowerUpManager.
        StatController.instance.SetPrefs("powerup_" + powerUpListName, newStatNum);         //구매한 레벨을 다시 프리퍼런스에 저장
        RefreshFunction();
        navigationManagerScript.ListUpgradeEffect();            //구매와 동시에 메인 화면 내의 스탯 업데이트

        //2016.09 Inst: PowerUp 재화 계산식 통합
        powerUpManagerScript.ReloadPowerUpData();

        SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);
    }

    // Update is called once per frame
    void Update () {
	}
}
