/*
 * Holds the item upgrade tables and runs the three automatic items. Start loads seven rows of
 * base, step, max and cost numbers from CsvLoader, computes each item's current value from its
 * saved level, then starts each auto item whose activation flag is set. The itemNowNum_ fields are
 * shared: ItemListItems writes them on refresh, and this class rewrites them in ReloadItemsData
 * and at the top of each auto cycle. Auto spawn and evolution loop without end and read their
 * on/off prefs each cycle; auto ruby runs one timed cycle, spawns a reward, and is restarted by
 * AutoRubyRewardAction.
 */
using UnityEngine;
using System.Collections;
using SA.Common.Pattern;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemUpgradeManager : MonoBehaviour {


    /// <summary>
    /// Indexed by item row; ReloadItemsData uses 0 for amount, 2 count, 3 levelup, 4 autospawn, 5
    /// autoevolution and 6 autoruby. CsvDataLoad replaces these arrays in Start.
    /// </summary>
    public int[] itemBaseNum;
    public int[] itemUpgradeNum;
    public int[] itemMaxNum;
    public int[] baseCostNum;
    public int[] addCostNum;


    //각 아이템별 현재 레벨정보---> 영웅 추가 스크립트에서 활용중

    public int itemNowNum_HeroAmount;
    public float itemNowNum_SpawnCoolTime;
    public int itemNowNum_SpawnCount;
    public int itemNowNum_SpawnLevel;
    public int itemNowNum_AutoSpawn;
    public int itemNowNum_AutoEvolution;
    public int itemNowNum_AutoRuby;


    
    public GameObject autoSpawnObject;
    public GameObject autoEvolutionObject;
    public GameObject autoRubyObject;
    public GameObject autoRubyReward;

    public UISlider autoSpawnSlider;
    public UISlider autoEvolutionSlider;
    public UISlider autoRubySlider;

    public UISprite autoSpawnSprite;
    public UISprite autoEvolutionSprite;


    public UILabel timeLabel;
    /// <summary>
    /// Rubies for the pending reward, rolled when AutoRuby finishes and paid by
    /// AutoRubyRewardAction.
    /// </summary>
    public int autoRubyAmountNum;




    private int itemListAmount;

    /// <summary>
    /// Hero objects found for the current evolution step.
    /// </summary>
    private GameObject[] target;


    private HeroManager heroManagerScript;
    private GuardianManager guardianManagerScript;


    void Awake()
    {
        // Resolved in Awake so they exist before Start launches coroutines that use them.
        heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
        guardianManagerScript = GameObject.Find("GuardianManager").GetComponent<GuardianManager>();
    }




	// Use this for initialization
	void Start () {

        // Must be set before CsvDataLoad: it sizes every array and the number of rows read, so
        // CsvLoader needs at least this many item rows.
        itemListAmount = 7;

        // Order matters: ReloadItemsData and the auto coroutines index the arrays this call
        // creates.
        CsvDataLoad();
        ReloadItemsData();
        AutoItemsRun();
	}



    //업그레이드 데이터 가져오기

    private void CsvDataLoad()
    {

        itemBaseNum = new int[itemListAmount];
        for (int i = 0; i < itemListAmount; i++)
        {
            itemBaseNum[i] = (int)CsvLoader.Instance.itemsData[i]["BaseData"];
        }

        itemUpgradeNum = new int[itemListAmount];
        for (int i = 0; i < itemListAmount; i++)
        {
            itemUpgradeNum[i] = (int)CsvLoader.Instance.itemsData[i]["UpgradeData"];
        }

        itemMaxNum = new int[itemListAmount];
        for (int i = 0; i < itemListAmount; i++)
        {
            itemMaxNum[i] = (int)CsvLoader.Instance.itemsData[i]["MaxData"];
        }

        baseCostNum = new int[itemListAmount];
        for (int i = 0; i < itemListAmount; i++)
        {
            baseCostNum[i] = (int)CsvLoader.Instance.itemsData[i]["BaseCost"];
        }

        addCostNum = new int[itemListAmount];
        for (int i = 0; i < itemListAmount; i++)
        {
            addCostNum[i] = (int)CsvLoader.Instance.itemsData[i]["AddCost"];
        }
    }





    //현재 수치 업로드 하기
    // 호출시점
    // -----> 1. 업그레이드시
    // -----> 2. 인트로 진입시
    // -----> 3. 퍼블릭 데이터 변경시---->(팝업닫기 버튼에 추가했어요.)


    public void ReloadItemsData()
    {
        //- 영웅 소환시 나올 영웅 수
        int amountLevel = StatController.instance.GetPrefsInt("item_amount");              
        // Level 1 gives the base and each further level adds one step, e.g. base 2, step 1, level
        // 4 gives 5.
        itemNowNum_HeroAmount = itemBaseNum[0] + itemUpgradeNum[0] * (amountLevel - 1);
        
        
 
        
        //- 소환 쿨타임
        //5.6초에서 시작~~!!!
        
        float cooltimeLevel = StatController.instance.GetPrefsInt("item_cooltime");     
        // Same curve as ItemListItems: level 1 is 5.6 s, each level 0.2 s less, rounded to two
        // decimals; level 0 gives 5.8.
        float roundingNum = (5.6f - (0.2f * (cooltimeLevel - 1))) * 100f;       
        roundingNum = Mathf.Round(roundingNum);       
        roundingNum /= 100f;       
        itemNowNum_SpawnCoolTime = roundingNum;
         


        //- 영웅 소환시 생기는 영웅 숫자
        int countLevel = StatController.instance.GetPrefsInt("item_count");
        itemNowNum_SpawnCount = itemBaseNum[2] + itemUpgradeNum[2] * (countLevel - 1);            
        


        
        //- 랜덤 영웅 레벨 제한
        int levelupLevel = StatController.instance.GetPrefsInt("item_levelup");
        itemNowNum_SpawnLevel = itemBaseNum[3] + itemUpgradeNum[3] * (levelupLevel - 1);             
        
        
        
        //- 아이템 자동생성 : 서서히 감소
        int autospawnLevel = StatController.instance.GetPrefsInt("item_autospawn");        
        // Auto intervals shrink per level: base 60, step 5, level 3 gives 50 seconds.
        itemNowNum_AutoSpawn = itemBaseNum[4] - itemUpgradeNum[4] * (autospawnLevel - 1);



        //- 영웅 자동진화 : 서서히 감소
        int autoevolutionLevel = StatController.instance.GetPrefsInt("item_autoevolution");
        itemNowNum_AutoEvolution = itemBaseNum[5] - itemUpgradeNum[5] * (autoevolutionLevel - 1);


        
        //- 평판 자동 생성 : 서서히 감소
        int autorubyLevel = StatController.instance.GetPrefsInt("item_autoruby");
        itemNowNum_AutoRuby = itemBaseNum[6] - itemUpgradeNum[6] * (autorubyLevel - 1);
        
    }



    // 자동아이템 플레이 전체 체크
    public void AutoItemsRun()
    {
        AutoSpawnActivationCheck();
        AutoEvolutionActivationCheck();
        AutoRubyActivationCheck();
    }








    /// <summary>
    /// Does nothing while the activation flag is 0. The sprite follows the saved on/off state, but
    /// the coroutine starts either way because it checks the toggle each cycle.
    /// </summary>
    public void AutoSpawnActivationCheck()
    {
        int checkNum = StatController.instance.GetPrefsInt("itemActivation_autospawn");

        if (checkNum != 0)
        {
            autoSpawnObject.SetActive(true);

            int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autospawn");

            if (onOffCheck == 1)
            {
                autoSpawnSprite.spriteName = "icon_auto_spawn";
            }
            else
            {
                autoSpawnSprite.spriteName = "icon_auto_spawn_off";
            }

            StartCoroutine(AutoSpawn());
        }
    }



    //자동 영웅 생성
    private IEnumerator AutoSpawn()
    {
        while (true)
        {
            //자동 주기 계산하기
            int autospawn_itemLevelNum = StatController.instance.GetPrefsInt("item_autospawn");
            // Recomputed every cycle, so an upgrade bought during a wait changes the next
            // interval.
            itemNowNum_AutoSpawn = itemBaseNum[4] - itemUpgradeNum[4] * (autospawn_itemLevelNum - 1);

            // The slider coroutine runs alongside the wait for the same number of seconds.
            StartCoroutine(AutoSpawnTime(itemNowNum_AutoSpawn));
            yield return new WaitForSeconds(itemNowNum_AutoSpawn);


            //주기적으로 실행

            int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autospawn");
            int nowHero = heroManagerScript.heroAmountNow;
            int maxHero = heroManagerScript.heroAmountMax;

            // Spawns only below the hero cap and with the toggle on; otherwise this cycle does
            // nothing and the next wait begins.
            if (nowHero < maxHero && onOffCheck == 1)
            {
                //영웅제한값 받아오기
                int heroLevelUpNum = itemNowNum_SpawnLevel;

                // Int Random.Range excludes the upper bound, so this rolls 0 to limit − 1. Rolls
                // above 4 are redone: 7 in 10 times within 0–5, otherwise over the full range
                // again. Example: limit 10, roll 8, randomN 3 gives a new roll in 0–5.
                int targetHeroNum = Random.Range(0, heroLevelUpNum);
                if (targetHeroNum > 4)
                {
                    int randomN = Random.Range(0, 10);
                    if (randomN < 7)
                    {
                        targetHeroNum = Random.Range(0, 6);
                    }
                    else
                    {
                        targetHeroNum = Random.Range(0, heroLevelUpNum);
                    }
                }

                // Indexes at or above heroesGetNum − 1 fall back to 0; with 4 heroes obtained, a
                // roll of 3 becomes 0.
                if (targetHeroNum >= HeroInfoManager.Instance.heroesGetNum - 1) targetHeroNum = 0;


                heroManagerScript.AddHeroInstantiate(targetHeroNum);
            }
            
        }
    }



    //자동 생성 슬라이드 타임 표시

    public IEnumerator AutoSpawnTime(float maxTime)
    {

        // Counts whole seconds, so for a 50 s period the slider moves 1/50 each second and ends at
        // 1.
        float time = 0f;
        while (time < maxTime)
        {
            yield return new WaitForSeconds(1f);
            time++;

            autoSpawnSlider.value = time / maxTime;
        }
    }




    public void AutoSpawnOnOff()

    {

        // Flips between 1 and 0, and any saved value other than 0 turns it off; the running
        // coroutine reads this pref each cycle, so no restart is needed.
        int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autospawn");

        if (onOffCheck == 0)
        {
            StatController.instance.SetPrefs("itemOnOff_autospawn", 1);
            autoSpawnSprite.spriteName = "icon_auto_spawn";
        }
        else
        {
            StatController.instance.SetPrefs("itemOnOff_autospawn", 0);
            autoSpawnSprite.spriteName = "icon_auto_spawn_off";
        }

        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }











    /// <summary>
    /// Same pattern as AutoSpawnActivationCheck, for evolution.
    /// </summary>
    public void AutoEvolutionActivationCheck()
    {
        int checkNum = StatController.instance.GetPrefsInt("itemActivation_autoevolution");

        if (checkNum != 0)
        {
            autoEvolutionObject.SetActive(true);

            int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autoevolution");

            if (onOffCheck == 1)
            {
                autoEvolutionSprite.spriteName = "icon_auto_evolution";
            }
            else
            {
                autoEvolutionSprite.spriteName = "icon_auto_evolution_off";
            }
            
            StartCoroutine(AutoEvolution());
        }
    }






    //영웅 자동진화
    private IEnumerator AutoEvolution()
    {
        while (true)
        {
            //자동 주기 계산하기
            int autoevolution_itemLevelNum = StatController.instance.GetPrefsInt("item_autoevolution");
            itemNowNum_AutoEvolution = itemBaseNum[5] - itemUpgradeNum[5] * (autoevolution_itemLevelNum - 1);

            StartCoroutine(AutoEvolutionTime(itemNowNum_AutoEvolution));
            yield return new WaitForSeconds(itemNowNum_AutoEvolution);



            //주기적으로 실행

            int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autoevolution");

            // Each cycle evolves at most one hero type: the scan stops at the first hero i with
            // two or more copies whose DontEvoHero flag is not 1.
            if (onOffCheck == 1)
            {
                HeroInfoManager.Instance.HeroInfoLoad();
                
                for (int i = 0;i<HeroInfoManager.Instance.heroesGetNum; i++)
                {
                    int conditionNum = StatController.instance.GetPrefsInt("DontEvoHero" + (i + 1).ToString());
                    //진화제한 체크 번호.....가져오기;;;!!!!!
                    
                    
                    if(HeroInfoManager.Instance.heroesAmount[i] >= 2 && conditionNum != 1)
                    {
                        
                        int heroTnum = i + 1;
                        // Heroes numbered limitHeroNum or higher are not evolved, and the loop
                        // still breaks, so no later hero is tried this cycle.
                        if (heroTnum < heroManagerScript.limitHeroNum)
                        {
                            // All objects with the source hero's tag are destroyed and their count
                            // becomes evolutionHeroAmount; target.Length counts the array
                            // returned, so Destroy taking effect at the end of the frame doesn't
                            // change it.
                            target = GameObject.FindGameObjectsWithTag("hero" + (i + 1));

                            foreach (GameObject h in target)
                            {
                                Destroy(h.gameObject);
                            }


                            heroManagerScript.evolutionHeroAmount = target.Length;
                            // Hero i + 1 evolves into hero i + 2, e.g. i = 0 turns hero1 copies
                            // into hero2.
                            heroManagerScript.evolutionTargetNum = i + 1 + 1;
                            heroManagerScript.evolutionSourceNum = i + 1;
                            heroManagerScript.EvolutionHeroes();
                        }
                        else
                        {
                            Debug.Log("Final Hero");
                        }


                        //방금 생성된 영웅이 생기고 난 뒤에 다시 생성하도록 했가용~~~~ㅋㅋㅋㅋㅋ String으로 나오니까 한발 늦어도 괜찮아용~~~!!!!
                        HeroInfoManager.Instance.HeroInfoLoad();
                        break;
                    }

                }
            }
            
        }
    }





    //자동 진화 슬라이드 타임 표시

    public IEnumerator AutoEvolutionTime(float maxTime)
    {

        float time = 0f;
        while (time < maxTime)
        {
            yield return new WaitForSeconds(1f);
            time++;

            autoEvolutionSlider.value = time / maxTime;
        }
    }




    

    //자동 진화 시간 조절

    public void AutoEvolutionOnOff()
    {


        int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autoevolution");

        if (onOffCheck == 0)
        {
            StatController.instance.SetPrefs("itemOnOff_autoevolution", 1);
            autoEvolutionSprite.spriteName = "icon_auto_evolution";
        }
        else
        {
            StatController.instance.SetPrefs("itemOnOff_autoevolution", 0);
            autoEvolutionSprite.spriteName = "icon_auto_evolution_off";
        }

        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }













    /// <summary>
    /// Shows the auto ruby object and starts one timed cycle when the activation flag is non-zero.
    /// </summary>
    public void AutoRubyActivationCheck()
    {
        int checkNum = StatController.instance.GetPrefsInt("itemActivation_autoruby");

        if (checkNum != 0)
        {
            autoRubyObject.SetActive(true);

            StartCoroutine(AutoRuby());
        }
    }







    //평판(루비) 자동 생성
    private IEnumerator AutoRuby()
    {
        while (true)
        {
            //자동 주기 계산하기
            int autoruby_itemLevelNum = StatController.instance.GetPrefsInt("item_autoruby");
            itemNowNum_AutoRuby = itemBaseNum[6] - itemUpgradeNum[6] * (autoruby_itemLevelNum - 1);



            // Seconds already elapsed, saved each second by AutoRubyTime, so a restart waits only
            // the remainder: a 60 s period with 20 saved waits 40.
            int currentTime = StatController.instance.GetPrefsInt("currentTime_autoruby");

            StartCoroutine(AutoRubyTime(itemNowNum_AutoRuby));


            yield return new WaitForSeconds(itemNowNum_AutoRuby - currentTime);




            //주기적으로 실행
            int guardianLevel = guardianManagerScript.guardianNowNum[2];
            //루비 생성 표시
            int ranNum = Random.Range(3 , guardianLevel + 5);
            // ranNum is 3 to guardianLevel + 4 because the int upper bound is excluded; guardian
            // level 2 gives 3–6.
            autoRubyAmountNum = ranNum;

            // The reward is placed at a fixed world position; AutoRubyRewardAction later destroys
            // the object tagged "reward_ruby".
            Vector3 rewardPosition = new Vector3(-4.8f, -0f, 0f);
            Instantiate(autoRubyReward, rewardPosition, Quaternion.identity);
            
            // Ends the coroutine after one reward; the next cycle starts when AutoRubyRewardAction
            // calls AutoRubyActivationCheck.
            break;
        }
    }



    //자동 생성 슬라이드 타임 표시

    public IEnumerator AutoRubyTime(float maxTime)
    {
        int autoruby_itemLevelNum = StatController.instance.GetPrefsInt("item_autoruby");
        itemNowNum_AutoRuby = itemBaseNum[6] - itemUpgradeNum[6] * (autoruby_itemLevelNum - 1);

        int currentTime = StatController.instance.GetPrefsInt("currentTime_autoruby");
        // Resumes from the saved count and saves after every second; int divided by float gives
        // the fraction, e.g. 21 / 60 = 0.35.
        while (currentTime < maxTime)
        {
            yield return new WaitForSeconds(1f);
            currentTime ++;

            StatController.instance.SetPrefs("currentTime_autoruby", currentTime);


            autoRubySlider.value = currentTime / maxTime;
        }
    }





   
    public void AutoRubyRewardAction()
    {
        // Pays the amount rolled at the end of the last AutoRuby cycle, plus one stone.
        CoinManager.Instance.AddRubys(autoRubyAmountNum);
        CoinManager.Instance.AddStones(1);

        Destroy(GameObject.FindGameObjectWithTag("reward_ruby"));

        // Reset before restarting, so the new cycle waits the full period instead of resuming.
        StatController.instance.SetPrefs("currentTime_autoruby", 0);
        AutoRubyActivationCheck();


    }
    
    
	// Update is called once per frame
	void Update () {
	
	}



}
