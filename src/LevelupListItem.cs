/*
 * Shows one hero slot in the level-up list and buys one level for it. RefreshHeroLevelInfo reloads
 * hero stats through HeroInfoManager and shows a blank sprite for a hero not yet obtained. For an
 * obtained hero it fills the name, level, stats and price, with the currency switching from gold
 * to rubies at level 150 and the button shown only below level 200. LevelUpAction saves the new
 * level under "UpgradeLevelHero" + id, charges the price and refreshes.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using I2.Loc;

public class LevelupListItem : MonoBehaviour {


    /// <summary>
    /// 1-based hero id; ids up to heroesGetNum count as obtained, and id − 1 indexes
    /// HeroInfoManager's arrays and the levelUpData rows.
    /// </summary>
    public int heroIdNum;
    public UISprite heroSprite;
    public UISprite pointSprite;
    public UILabel heroLevelLabel;
    public UILabel heroNameLabel;

    private int nowHeroLevel;

    public UILabel statAttackLabel;
    public UILabel statEnergyLabel;
    public UILabel statSpeedLabel;
    public GameObject btLevelUp;


    /// <summary>
    /// Overwritten by RefreshHeroLevelInfo for obtained heroes, so the inspector value matters only
    /// for a locked slot.
    /// </summary>
    public string purchsePointType;       //gold or ruby
    public UILabel pointForPurchaseLabel;
    private int priceForLevelUp;

    private int priceForLevelUpByRuby;


    private NavigationManager navigationManagerScript;




    void OnEnable()
    {
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
        RefreshHeroLevelInfo();
    }


    // Use this for initialization
    void Start()
    {
        RefreshHeroLevelInfo();
    }


    private void RefreshHeroLevelInfo()
    {

        // Hidden first, so a locked hero, or one at level 200 or above, gets no button.
        btLevelUp.SetActive(false);
        HeroInfoManager.Instance.HeroStatLoad();

        if(HeroInfoManager.Instance.heroesGetNum >= heroIdNum)
        {
            if (HeroInfoManager.Instance.heroLevelNum[heroIdNum - 1] >= 150)
            {
                purchsePointType = "ruby";
                pointSprite.spriteName = "icon_small_ruby";
            }
            else
            {
                purchsePointType = "gold";
                pointSprite.spriteName = "icon_small_gold";
            }
        }

        if (HeroInfoManager.Instance.heroesGetNum >= heroIdNum)
        {
            heroNameLabel.gameObject.SetActive(true);
            heroNameLabel.text = ScriptLocalization.Get("HeroInfo/heroname" + heroIdNum);
            heroSprite.spriteName = "hero" + heroIdNum.ToString();

            nowHeroLevel = HeroInfoManager.Instance.heroLevelNum[heroIdNum - 1];
            heroLevelLabel.text = nowHeroLevel.ToString();


            statAttackLabel.text = HeroInfoManager.Instance.heroAttackNum[heroIdNum - 1].ToString();
            statEnergyLabel.text = HeroInfoManager.Instance.heroEnergyNum[heroIdNum - 1].ToString();
            statSpeedLabel.text = HeroInfoManager.Instance.heroSpeedNum[heroIdNum - 1].ToString();


            //레벨업 금액계산
            
            if(purchsePointType == "gold")
            {
                int baseP = (int)CsvLoader.Instance.levelUpData[heroIdNum - 1]["BasicPrice"];
                int addP = (int)CsvLoader.Instance.levelUpData[heroIdNum - 1]["AddPrice"];
                
                        
                // Quadratic in level: base 100, add 5, level 10 gives 100 + 9 × 5 × 10 = 550.
                priceForLevelUp = baseP + (nowHeroLevel - 1) * addP * nowHeroLevel;       
                pointForPurchaseLabel.text = priceForLevelUp.ToString();
            }
            else
            {
                // Fixed ruby price by id tier: 1–10 costs 12, 11–20 costs 17, 21–30 costs 25,
                // above 30 costs 30.
                if (heroIdNum > 10 && heroIdNum <= 20)
                {
                    priceForLevelUpByRuby = 17;
                }
                else if (heroIdNum > 20 && heroIdNum <= 30)
                {
                    priceForLevelUpByRuby = 25;
                }
                else if (heroIdNum > 30)
                {
                    priceForLevelUpByRuby = 30;
                }
                else
                {
                    priceForLevelUpByRuby = 12;
                }
                
                pointForPurchaseLabel.text = priceForLevelUpByRuby.ToString();
            }



            if (nowHeroLevel < 200)
            {
                btLevelUp.SetActive(true);
            }
        }
        else
        {
            heroSprite.spriteName = "hero_blank";
        }
    }







    /// <summary>
    /// Charges whichever price matches the current currency; this method does not check the 200
    /// cap, which is kept by the button's visibility.
    /// </summary>
    public void LevelUpAction()
    {
        if (purchsePointType == "gold" && priceForLevelUp <= CoinManager.Instance.Coins)
        {
            int nowLevel = HeroInfoManager.Instance.heroLevelNum[heroIdNum - 1];
            int updateLevel = nowLevel + 1;
            // The new level is saved before the coins are removed; RefreshHeroLevelInfo then
            // reloads stats, so the labels and the next price reflect it.
            StatController.instance.SetPrefs("UpgradeLevelHero" + heroIdNum.ToString(), updateLevel);

            CoinManager.Instance.RemoveCoins(priceForLevelUp);
            
            RefreshHeroLevelInfo();
            navigationManagerScript.ListUpgradeEffect();
            

            SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);
        }
        else if (purchsePointType == "ruby" && priceForLevelUpByRuby <= CoinManager.Instance.Rubys)
        {
            int nowLevel = HeroInfoManager.Instance.heroLevelNum[heroIdNum - 1];
            int updateLevel = nowLevel + 1;
            StatController.instance.SetPrefs("UpgradeLevelHero" + heroIdNum.ToString(), updateLevel);

            CoinManager.Instance.RemoveRubys(priceForLevelUpByRuby);
            
            RefreshHeroLevelInfo();
            navigationManagerScript.ListUpgradeEffect();
            

            SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);
        }

        else
        {
            Debug.Log("No Coins~~!!!");
            SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        }
    }


    void Update()
    {

    }
   

    
}
