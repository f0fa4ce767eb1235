/*
 * Shows one dungeon entry in a list as either a slime icon (unlocked) or a question mark (locked).
 * GoDungeon starts the Dungeon scene for an unlocked entry and, while ads are on, counts entries
 * to decide when to show an interstitial ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DungeonListItem : MonoBehaviour
{
    public UISprite slimeSprite;
    public UISprite questionSprite;
    public UILabel floorNumLabel;
    public int dungeonStageNum;
    private int bossStageNum;

    void Start()
    {

    }

    void OnEnable()
    {
        slimeSprite.gameObject.SetActive(false);
        questionSprite.gameObject.SetActive(false);
        // The label shows the last floor of a ten-floor block: dungeonStageNum 11 gives 20, and 20
        // / 10 picks sprite "slime2".
        this.bossStageNum = dungeonStageNum + 9;
        floorNumLabel.text = this.bossStageNum.ToString();
        // An entry is open when it starts at most one floor past the cleared floor; with
        // clearFloorNum 10, entries up to 11 are open.
        if (StageInfoManager.Instance.clearFloorNum + 1 >= this.dungeonStageNum) {
            slimeSprite.gameObject.SetActive(true);
            int slimeSpriteNum = this.bossStageNum / 10;
            slimeSprite.spriteName = "slime" + slimeSpriteNum;
        } else {
            questionSprite.gameObject.SetActive(true);
        }
    }

    public void GoDungeon()
    {
        string admobCheck = StatController.instance.GetPrefsString ("AdmobCheck");
        if (StageInfoManager.Instance.clearFloorNum + 1 >= this.dungeonStageNum)
        {
            StageInfoManager.Instance.floorNum = this.dungeonStageNum;
            if (admobCheck == "off")
            {
                SceneManager.LoadScene("Dungeon");
            }
            else
            {
                int fullBannerViewCount = StatController.instance.GetPrefsInt("AdmobFullBannerView");
                // Counts 0 to 4 are incremented; at 5 the count resets to 0 and the ad shows, so
                // it plays on every sixth entry.
                if (fullBannerViewCount >= 5)
                {
                    fullBannerViewCount = 0;
                    StatController.instance.SetPrefs("AdmobFullBannerView", fullBannerViewCount);
                    UM_AdManager.ShowInterstitialAd();
                    SceneManager.LoadScene("Dungeon");
                }
                else
                {
                    fullBannerViewCount++;
                    StatController.instance.SetPrefs("AdmobFullBannerView", fullBannerViewCount);
                    SceneManager.LoadScene("Dungeon");
                }
            }
            HeroInfoManager.Instance.monsterDefenseMode = false;
        }
    }

    void Update()
    {

    }
}
