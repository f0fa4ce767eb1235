/*
 * Sets up a god-monster battle. It reads the chosen god and its level from BattleStageManager,
 * scales that god's CSV stats by level, shows the stone reward, spawns the monster and fills its
 * energy slider. MonsterEnergyReduce takes damage from outside. At zero it stops the battle, tells
 * the monster object to run DeadCondition, raises the stored god level and then opens the result
 * screens as a win.
 */
using UnityEngine;
using System.Collections;

public class GodManager : MonoBehaviour
{
    public GameObject[] godMonsterObject;
    public GameObject[] godAttackEffect;
    private int godMonsterNum;
    private int godLevelNum;
    private int godAttackNum;
    private int godAddAttackNum;
    private int godEnergyNum;
    private int godAddEnergyNum;
    private int rewardNum;
    public int godAttackNumFinal;
    public int godEnergyNumFinal;
    public float godSpeedNumFinal;
    public int rewardNumFinal;

    private int monsterMaxEnergy;
    private int monsterNowEnergy;
    private bool monsterClearCheck;

    public GameObject damageEffect;
    public GameObject disappearEffect;
    public GameObject godEnergySet;
    public UISlider godEnergySlider;

    private BattleStageManager battleStageManagerScript;

    void Awake()
    {
        battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
    }
    // Use this for initialization
    void Start()
    {
        godMonsterNum = battleStageManagerScript.godListNum;
        godLevelNum = battleStageManagerScript.godLevelNum;

        CsvDataLoad();
        godEnergySet.SetActive(false);
    }

    void CsvDataLoad()
    {
        // godMonsterNum is 1-based, so god 1 reads data row 0 and godMonsterObject element 0.
        godAttackNum = (int)CsvLoader.Instance.godMonsterData[godMonsterNum - 1]["GodAttack"];
        godAddAttackNum = (int)CsvLoader.Instance.godMonsterData[godMonsterNum - 1]["GodAddAttack"];
        godEnergyNum = (int)CsvLoader.Instance.godMonsterData[godMonsterNum - 1]["GodEnergy"];
        godAddEnergyNum = (int)CsvLoader.Instance.godMonsterData[godMonsterNum - 1]["GodAddEnergy"];
        rewardNum = (int)CsvLoader.Instance.godMonsterData[godMonsterNum - 1]["BattleReward"];

        StatSetting();
    }

    void StatSetting()
    {
        // Stats grow linearly from level 1: base 100 attack plus 20 per level gives 100 + 20 × 4 =
        // 180 at level 5.
        godAttackNumFinal = godAttackNum + (godAddAttackNum * (godLevelNum - 1));
        godEnergyNumFinal = godEnergyNum + (godAddEnergyNum * (godLevelNum - 1));
        float speedMax = 1f;
        float speedOffest = (0.02f * godLevelNum);
        // Each level lowers this value by 0.02 from 1, so level 5 gives 0.9.
        godSpeedNumFinal = speedMax - speedOffest;
        rewardNumFinal = rewardNum + (godLevelNum - 1);

        // When godClearCheck is 1, the label shows DefeatStonePoint instead of the level-scaled
        // reward.
        if (battleStageManagerScript.godClearCheck == 1)
        {
            battleStageManagerScript.rewardStoneNumLabel.text = battleStageManagerScript.DefeatStonePoint.ToString();
        }
        else
        {
            battleStageManagerScript.rewardStoneNumLabel.text = rewardNumFinal.ToString();
        }

        MonsterInstantiate();
    }

    void MonsterInstantiate()
    {
        Vector3 monsterPos = new Vector3(6f, -1.3f, 0f);
        Instantiate(godMonsterObject[godMonsterNum - 1], monsterPos, Quaternion.identity);

        monsterMaxEnergy = godEnergyNumFinal;
        monsterNowEnergy = monsterMaxEnergy;
        float reduceSlider = (float)monsterNowEnergy / (float)monsterMaxEnergy;
        godEnergySlider.value = reduceSlider;
    }
    public void MonsterEnergyReduce(int damageNum)
    {
        if (monsterNowEnergy > 0)
        {
            monsterNowEnergy = monsterNowEnergy - damageNum;
            float reduceSlider = (float)monsterNowEnergy / (float)monsterMaxEnergy;
            godEnergySlider.value = reduceSlider;
        }
        // This check sits outside the first block, so the defeat runs on the hit that crosses
        // zero. Later hits also reach it while energy stays at or below zero.
        if (monsterNowEnergy <= 0)
        {
            // With "stop", the heroes here skip attacks and no longer lose energy when hit.
            battleStageManagerScript.battleCondition = "stop";
            godEnergySet.SetActive(false);
            GameObject godMons = GameObject.FindGameObjectWithTag("godmon");
            godMons.SendMessage("DeadCondition");
            StartCoroutine("LyingMonster");

        }
    }
    IEnumerator LyingMonster()
    {
        int godNowLevel = StatController.instance.GetPrefsInt("godMonsterLevel" + godMonsterNum.ToString());
        // The stored level rises by one up to 30. At 30 the level stays and the clear flag is set
        // instead: 29 becomes 30, and a win at 30 marks the god cleared.
        if (godNowLevel < 30)
        {
            int sumGodLevelNum = godNowLevel + 1;
            StatController.instance.SetPrefs("godMonsterLevel" + godMonsterNum.ToString(), sumGodLevelNum);
        }
        else if (godNowLevel == 30)
        {
            StatController.instance.SetPrefs("godMonsterClear" + godMonsterNum.ToString(), 1);
        }

        battleStageManagerScript.battleResult = "win";

        // The result window opens 0.4 seconds after the kill, and its contents 1.2 seconds after
        // that.
        yield return new WaitForSeconds(0.4f);
        battleStageManagerScript.GameOverOpen();
        yield return new WaitForSeconds(1.2f);
        battleStageManagerScript.GameOverOpen_Contents();

    }

    // Update is called once per frame
    void Update()
    {

    }
}
