/*
 * One row of the boss list. It shows the boss in color with a ruby call button if the boss is at
 * most one past the highest cleared boss, and in gray without the button otherwise. It also shows
 * the stored kill count and the call cost. Pressing the button spends rubies and asks
 * DefenseManager to spawn that boss.
 */
using UnityEngine;

public class BossMobListItem : MonoBehaviour
{
    public int bossListNum;
    public UISprite bossSprite;
    public UILabel bossKillNumLabel;
    public UILabel callCostLabel;
    public GameObject callBtObject;

    private int bossClearLevel;
    private int bossKillNum;
    private int rewardNum;
    private int callCostNum;

    private DefenseManager defenseManagerScript;
    void OnEnable()
    {
        defenseManagerScript = GameObject.Find("DefenseManager").GetComponent<DefenseManager>();

        bossClearLevel = StatController.instance.GetPrefsInt("bossClear");
        defenseManagerScript.CsvDataLoad();

        ListInfoLoad();

        // While a defense is running, the call button stays hidden even for unlocked bosses.
        if (HeroInfoManager.Instance.monsterDefenseMode)
        {
            callBtObject.SetActive(false);
        }
        else if(HeroInfoManager.Instance.monsterDefenseMode == false && bossListNum <= bossClearLevel + 1)
        {
            callBtObject.SetActive(true);
        }
    }

    // Use this for initialization
    void Start()
    {
        ListInfoLoad();
    }

    void ListInfoLoad()
    {
        // Example: with bossClear at 3, rows 1 to 4 are unlocked and row 5 is gray.
        if (bossListNum <= bossClearLevel + 1)
        {
            bossSprite.spriteName = "boss" + bossListNum.ToString();
            callBtObject.SetActive(true);
        }
        else
        {
            bossSprite.spriteName = "boss_gray" + bossListNum.ToString();
            callBtObject.SetActive(false);
        }

        bossKillNum = StatController.instance.GetPrefsInt("bossKill" + bossListNum.ToString());
        bossKillNumLabel.text = bossKillNum.ToString();

        if (bossListNum <= 5)
        {
            callCostNum = 5;
        }
        else
        {
            callCostNum = 10;

        }
        callCostLabel.text = callCostNum.ToString();
    }

    public void RequestBossCallByRuby()
    {
        if (CoinManager.Instance.Rubys >= callCostNum)
        {
            CoinManager.Instance.RemoveRubys(callCostNum);
            // The list number is 1-based, while DefenseManager indexes bossCollection from zero.
            defenseManagerScript.BossCallByRuby(bossListNum - 1);
        }
        else
        {
            UnityEngine.Debug.Log("Let's go Shop foy Ruby~!!");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
