/*
 * Shows one upgradeable item in the item list and buys its next level. OnEnable and Start both run
 * RefreshFunction and TextInfoLabelLoad. RefreshFunction copies the item's base, step, max and
 * cost numbers from ItemUpgradeManager, reads the saved level, computes the current and next stat,
 * writes the current stat back into the manager's matching itemNowNum_ field, and switches the
 * panel between not-bought, upgradable and max states. PurchseItem deducts gold or rubies, then
 * PurchaseAction saves level + 1 and refreshes this entry, the manager and the hero count label.
 */
using UnityEngine;
using SA.Common.Pattern;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemListItems : MonoBehaviour {

    /// <summary>
    /// Treated as 1-based: itemListNum − 1 indexes the manager's per-item arrays, which CsvDataLoad
    /// sizes to 7, and the number is appended to the localization keys.
    /// </summary>
    public int itemListNum; //1~6순서대로

    /// <summary>
    /// Selects the formula case in RefreshItemListInfo and forms the saved level key "item_" + name
    /// and, for auto items, the "itemActivation_" key.
    /// </summary>
    public string itemListName;   
    //amount: 생성할 수 있는 최대 영웅수
    //cooltime: 영웅 쿨타임
    //count: 생성시 나오는 영웅 숫자
    //levelup: 생성시 랜덤 레벨 숫자 제한
    //autospawn:자동생성

    public string itemNumDataType; //int or float

    /// <summary>
    /// Saved level, where 0 means not bought yet; PurchaseAction adds 1 to the value read by the
    /// last refresh, so it must be current.
    /// </summary>
    private int itemLevelNum;

    public string purchsePointType; //gold or ruby
    public UILabel itemNameLabel;    //---->i2lanuage
    public UILabel itemMentLabel;  //---->i2lanuage
    public UISprite costTypeIcon;
    public UILabel beforePurchase;

    public GameObject itemInfo;
    public GameObject purchaseBtObject;
    public GameObject maxLevelInfo;
    public UILabel maxLevelInfoLabel;

    public UILabel nowNumLabel;
    public UILabel upgradeNumLabel;
    public UILabel upgradeCostLabel;

    /// <summary>
    /// Filled by BaseDataLoad at index itemListNum − 1; upgradeData is the per-level step and
    /// maxData the cap shown at max level.
    /// </summary>
    private int baseData;
    private int upgradeData;
    private int maxData;
    private float maxFloatData;
    private int baseCost;
    private int addCost;
    /// <summary>
    /// Price of the next level, set at the end of RefreshItemListInfo and charged by PurchseItem.
    /// </summary>
    private int nowCost;

    private int nowItemStatNum;
    private int upgradeItemStatNum;

    /// <summary>
    /// Fixed cooldown curve set by FloatDataSet; ItemUpgradeManager.ReloadItemsData hard-codes the
    /// same 5.6 and 0.2, so both places must change together.
    /// </summary>
    private float coolTime_base;
    private float coolTime_upgrade;
    private float coolTime_max;

    /// <summary>
    /// Set only in the "cooltime" case; they stay at their defaults for int items.
    /// </summary>
    private float floatNowNum;
    private float floatUpgradeNum;

    private ItemUpgradeManager itemUpgradeManagerScript;
    private NavigationManager navigationManagerScript;
    private HeroManager heroManagerScript;
    


    void Awake()
    {
    }



   


    void OnEnable()
    {

        // OnEnable runs before Start on first activation, so these references exist before Start
        // refreshes again; each lookup needs a scene object with exactly that name.
        itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
        heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();

        RefreshFunction();
        TextInfoLabelLoad();
    }




    // Use this for initialization
    void Start()
    {
        RefreshFunction();
        TextInfoLabelLoad();
    }



    /// <summary>
    /// Order matters: the manager's numbers and the cooldown constants must be loaded before
    /// RefreshItemListInfo uses them.
    /// </summary>
    private void RefreshFunction()
    {
        BaseDataLoad();
        FloatDataSet();
        RefreshItemListInfo();
    }



    private void TextInfoLabelLoad()
    {       
        // Keys come from the list number, e.g. 3 gives "Items/itemTitle3" and "Items/itemInfo3".
        itemNameLabel.text = ScriptLocalization.Get("Items/itemTitle" + itemListNum.ToString());
        itemMentLabel.text = ScriptLocalization.Get("Items/itemInfo" + itemListNum.ToString());

        // Any type other than "gold" shows the ruby icon.
        if (purchsePointType == "gold")
        {
            costTypeIcon.spriteName = "icon_small_gold";
        }
        else
        {
            costTypeIcon.spriteName = "icon_small_ruby";
        }
    }







    //원본 데이터 가져오기

    private void BaseDataLoad()
    {
        // itemListNum must be from 1 to the arrays' length, or these reads throw.
        baseData = itemUpgradeManagerScript.itemBaseNum[itemListNum - 1];
        upgradeData = itemUpgradeManagerScript.itemUpgradeNum[itemListNum - 1];
        maxData = itemUpgradeManagerScript.itemMaxNum[itemListNum - 1];
        baseCost = itemUpgradeManagerScript.baseCostNum[itemListNum - 1];
        addCost = itemUpgradeManagerScript.addCostNum[itemListNum - 1];
    }


    //실수형 데이터 초기화

    private void FloatDataSet()
    {
        coolTime_base = 5.6f;
        coolTime_upgrade = 0.2f;
        coolTime_max = 1f;

    }


    private void RefreshItemListInfo()
    {

        //레벨별 수치 구하기
        itemLevelNum = StatController.instance.GetPrefsInt("item_" + itemListName);



        //현재 스탯과 업그레이드 스탯 레이블 표시하기
        switch (itemListName)
        {
            // Each case stores the current stat in the manager's shared field. Example: base 3,
            // step 1, level 4 gives 3 + 1 × 3 = 6 now and 7 after the next upgrade; level 0 gives
            // base − step.
            case "amount":
                itemUpgradeManagerScript.itemNowNum_HeroAmount = baseData + upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_HeroAmount;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;

            case "cooltime":
                // Level 1 gives 5.6 s; level 3 gives (5.6 − 0.4) × 100 = 520, rounded and divided
                // by 100 = 5.2, so the value is trimmed to two decimals.
                float roundingNum = (coolTime_base - (coolTime_upgrade * (itemLevelNum - 1))) * 100f;
                roundingNum = Mathf.Round(roundingNum);
                roundingNum /= 100f;
                itemUpgradeManagerScript.itemNowNum_SpawnCoolTime = roundingNum;
                floatNowNum = itemUpgradeManagerScript.itemNowNum_SpawnCoolTime;
                // The preview subtracts one step without the rounding above.
                floatUpgradeNum = floatNowNum - coolTime_upgrade;
                maxFloatData = coolTime_max;
                break;

            case "count":
                itemUpgradeManagerScript.itemNowNum_SpawnCount = baseData + upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_SpawnCount;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;

            case "levelup":
                itemUpgradeManagerScript.itemNowNum_SpawnLevel = baseData + upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_SpawnLevel;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;

            case "autospawn":
                // Auto items count down per level: base 60, step 5, level 3 gives 60 − 10 = 50 now
                // and 45 after the upgrade.
                itemUpgradeManagerScript.itemNowNum_AutoSpawn = baseData - upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_AutoSpawn;
                upgradeItemStatNum = nowItemStatNum - upgradeData;
                break;

            case "autoevolution":
                itemUpgradeManagerScript.itemNowNum_AutoEvolution = baseData - upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_AutoEvolution;
                upgradeItemStatNum = nowItemStatNum - upgradeData;
                break;

            case "autoruby":
                itemUpgradeManagerScript.itemNowNum_AutoRuby = baseData - upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_AutoRuby;
                upgradeItemStatNum = nowItemStatNum - upgradeData;
                break;


            // An unlisted name leaves the stat fields at their last values.
            default:
                break;
        }
        if (itemNumDataType == "int")
        {
            nowNumLabel.text = nowItemStatNum.ToString();
            upgradeNumLabel.text = upgradeItemStatNum.ToString();
            maxLevelInfoLabel.text = maxData.ToString();
        }
        else
        {
            nowNumLabel.text = floatNowNum.ToString();
            upgradeNumLabel.text = floatUpgradeNum.ToString();
            maxLevelInfoLabel.text = maxFloatData.ToString();
        }
        // Checked top-down: level 0 shows the not-bought panel; otherwise an int item other than
        // autoruby is maxed only when its stat equals maxData exactly, autoruby when its stat is
        // at or below maxData, and a float item when the cooldown is at or below coolTime_max,
        // which level 24 reaches (5.6 − 0.2 × 23 = 1.0). Maxed entries also hide the buy button.
        if (itemLevelNum == 0)
        {
            beforePurchase.gameObject.SetActive(true);
            maxLevelInfo.SetActive(false);
            itemInfo.SetActive(false);
        }
        else if (nowItemStatNum == maxData && itemNumDataType == "int" && itemListName != "autoruby")
        {
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(true);
            itemInfo.SetActive(false);
            purchaseBtObject.SetActive(false);
        }
        else if (nowItemStatNum <= maxData && itemNumDataType == "int" && itemListName == "autoruby")
        {
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(true);
            itemInfo.SetActive(false);
            purchaseBtObject.SetActive(false);
        }
        else if (floatNowNum <= maxFloatData && itemNumDataType == "float")
        {
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(true);
            itemInfo.SetActive(false);
            purchaseBtObject.SetActive(false);
        }
        else
        {
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(false);
            itemInfo.SetActive(true);
        }





        //금액 레벨정보 표시

        if (purchsePointType == "gold")
        {
            // Gold price grows quadratically: base 100, add 10, level 3 gives 100 + 10 × 2 × 3 =
            // 160, while levels 0 and 1 both give the base price.
            nowCost = baseCost + addCost * (itemLevelNum - 1) * itemLevelNum;
        }
        else
        {
            // Ruby price grows linearly: the same numbers at level 3 give 100 + 10 × 2 = 120.
            nowCost = baseCost + addCost * (itemLevelNum - 1);
        }



        upgradeCostLabel.text = nowCost.ToString();

    }




    /// <summary>
    /// Bound to the buy button. Both the balance and the currency type must match; otherwise
    /// nothing is charged and only the button sound plays.
    /// </summary>
    public void PurchseItem()
    {
        if (nowCost <= CoinManager.Instance.Coins && purchsePointType == "gold")
        {
            CoinManager.Instance.RemoveCoins(nowCost);
            PurchaseAction();
        }
        else if (nowCost <= CoinManager.Instance.Rubys && purchsePointType == "ruby")
        {
            CoinManager.Instance.RemoveRubys(nowCost);
            PurchaseAction();
        }

        else
        {
            Debug.Log("No Coins~~!!!");
            SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        }
    }


    /// <summary>
    /// Runs only after the currency was deducted, and raises the level by exactly one from
    /// itemLevelNum.
    /// </summary>
    private void PurchaseAction()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);

        int itemUpgradeLevel = itemLevelNum;
        int itemPurchasedLevel = itemUpgradeLevel + 1;
        StatController.instance.SetPrefs("item_" + itemListName, itemPurchasedLevel);

        // This entry refreshes first so its new cost and labels show; the manager then recomputes
        // its own values and the hero count label updates.
        RefreshFunction();
        navigationManagerScript.ListUpgradeEffect();
        itemUpgradeManagerScript.ReloadItemsData();
        heroManagerScript.RefreshCountLabel();

        // On the first purchase of an auto item, the activation flag goes from 0 to 1 and the
        // manager's check shows its control and starts its coroutine; later upgrades skip this
        // because the flag is already 1, and the running coroutine reads the new level on its next
        // cycle.
        switch (itemListName)
        {
            case "autospawn":
                
                int autospawn_Check = StatController.instance.GetPrefsInt("itemActivation_" + itemListName);

                if (autospawn_Check == 0)
                {
                    StatController.instance.SetPrefs("itemActivation_" + itemListName, 1);
                    itemUpgradeManagerScript.AutoSpawnActivationCheck();

                    // Only the first autospawn purchase reaches this achievement unlock.
                    SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("new achievment5");

                }
                break;

            case "autoevolution":
                
                int autoevolution_Check = StatController.instance.GetPrefsInt("itemActivation_" + itemListName);

                if (autoevolution_Check == 0)
                {
                    StatController.instance.SetPrefs("itemActivation_" + itemListName, 1);
                    itemUpgradeManagerScript.AutoEvolutionActivationCheck();
                }
                break;

            case "autoruby":

                int autoruby_Check = StatController.instance.GetPrefsInt("itemActivation_" + itemListName);

                if (autoruby_Check == 0)
                {
                    StatController.instance.SetPrefs("itemActivation_" + itemListName, 1);
                    itemUpgradeManagerScript.AutoRubyActivationCheck();
                }
                break;

            default:
                break;
        }
    }

	
	// Update is called once per frame
	void Update () {
	
	}
}
