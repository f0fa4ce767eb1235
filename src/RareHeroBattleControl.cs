/*
 * Controls one rare hero in a god battle. Stats come from HeroInfoManager by heroIdNum, and a
 * repeating timer makes it attack while the battle is "play": it shows an effect and sends damage
 * to the "godmon" object one second later. Touching a "godattack" object removes that object and
 * costs the hero the god's attack value. At zero energy it reports to BattleHeroManager and is
 * destroyed. It can be dragged horizontally and snaps back if it leaves its x range.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RareHeroBattleControl : MonoBehaviour
{
    public string heroType;
    public int heroIdNum;
    private Vector3 dist;
    private float posX;
    private float posY;
    private tk2dSpriteAnimator anim;
    private tk2dSprite heroSprite;
    private tk2dSprite mySprite;
    private GameObject monsterObjectFind;

    public tk2dUIProgressBar heroEnergybar;
    private int heroMaxEnergy;
    private int heroNowEnergy;
    private float attackSpeed;
    private int attackPower;
    public tk2dTextMesh damageNumLabel;

    private BattleStageManager battleStageManagerScript;
    private BattleHeroManager battleHeroManagerScript;
    private GodManager godManagerScript;
    void Awake()
    {
        battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
        battleHeroManagerScript = GameObject.Find("BattleHeroManager").GetComponent<BattleHeroManager>();
        godManagerScript = GameObject.Find("GodManager").GetComponent<GodManager>();
    }
    // Use this for initialization
    void Start()
    {
        heroSprite = GetComponent<tk2dSprite>();
        // heroIdNum is 1-based and indexes the stat arrays, the effect array and the sprite names.
        attackSpeed = HeroInfoManager.Instance.rareHeroSpeedNum[heroIdNum - 1];
        attackPower = HeroInfoManager.Instance.rareHeroAttackNum[heroIdNum - 1];
        heroMaxEnergy = HeroInfoManager.Instance.rareHeroEnergyNum[heroIdNum - 1];

        heroNowEnergy = heroMaxEnergy;

        float invokeRepeatingStartTime = Random.Range(0f, 0.6f);
        float invokeRepeatingMiddletime = Random.Range(0.2f, 0.6f);

        // The random start delay of up to 0.6 seconds staggers heroes that share the same attack
        // interval.
        InvokeRepeating("AttackPlay", invokeRepeatingStartTime, attackSpeed);
    }

    void AttackPlay()
    {

        if (battleStageManagerScript.battleCondition == "play")
        {
            StartCoroutine("AttackPlaySprite");
            AttackEffect();

            // A zero relative target makes this a short hop in place, 0.05 high over 0.1 seconds.
            transform.DOLocalJump(new Vector3(0, 0, 0), 0.05f, 1, 0.1f).SetEase(Ease.InOutCubic).SetRelative();
        }
    }

    IEnumerator AttackPlaySprite()
    {
        // The "_1" sprite is shown for 0.1 seconds as the attack pose before the base sprite
        // returns.
        heroSprite.SetSprite("nhero" + heroIdNum.ToString() + "_1");
        yield return new WaitForSeconds(0.1f);

        heroSprite.SetSprite("nhero" + heroIdNum.ToString());
    }

    void AttackEffect()
    {
        float effectPosX = gameObject.transform.position.x;
        float effectPosY = gameObject.transform.position.y;

        Vector3 effectPosition = new Vector3(effectPosX, effectPosY, 0f);
        Instantiate(battleHeroManagerScript.rareHeroAttackEffect[heroIdNum - 1], effectPosition, Quaternion.identity);

        // Damage lands one second after the effect spawns. MonsterDamage checks the battle state
        // again, so no damage is sent once the battle has left "play".
        Invoke("MonsterDamage", 1f);

        SoundManager.Instance.PlaySound(SoundManager.Instance.attackCuteClip);

    }
    void MonsterDamage()
    {
        if (battleStageManagerScript.battleCondition == "play")
        {
            monsterObjectFind = GameObject.FindGameObjectWithTag("godmon");
            monsterObjectFind.SendMessage("MonsterDamage", attackPower);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("godattack"))
        {
            other.gameObject.SendMessage("DestroyEffect");
            HeroDamageEffect();
        }
    }

    void HeroDamageEffect()
    {
        float effectPosX = gameObject.transform.position.x;
        float effectPosY = gameObject.transform.position.y;

        Vector3 effectPosition = new Vector3(effectPosX, effectPosY, 0f);
        Instantiate(battleHeroManagerScript.heroDamageEffect, effectPosition, Quaternion.identity);

        int damageSum = godManagerScript.godAttackNumFinal;
        damageNumLabel.text = "-" + damageSum.ToString();

        float damageNumPosX = gameObject.transform.position.x - 1f;
        float damageNumPosY = gameObject.transform.position.y + 0.2f;

        Vector3 damageNumPosition = new Vector3(damageNumPosX, damageNumPosY, 0f);
        Instantiate(damageNumLabel, damageNumPosition, Quaternion.identity);

        // When the battle is stopped, the effect and number still appear but energy is kept.
        if (battleStageManagerScript.battleCondition != "stop")
        {
            HeroReduceEnergy();
        }
    }

    void HeroReduceEnergy()
    {
        if (heroNowEnergy > 0)
        {
            // Example: a hero at 500 of 500 energy hit for 120 drops to 380, and the bar reads
            // 0.76.
            heroNowEnergy = heroNowEnergy - godManagerScript.godAttackNumFinal;
            float reduceSlider = (float)heroNowEnergy / (float)heroMaxEnergy;
            heroEnergybar.Value = reduceSlider;
        }
        if (heroNowEnergy <= 0)
        {
            DestroyHero();
        }
    }

    void DestroyHero()
    {
        battleHeroManagerScript.HeroAmountCount();
        Destroy(gameObject);
    }

    void OnMouseDown()
    {
        // Stores the hero's screen position and the pointer offset from it, so dragging keeps the
        // grab point.
        dist = Camera.main.WorldToScreenPoint(transform.position);
        posX = Input.mousePosition.x - dist.x;
        posY = Input.mousePosition.y - dist.y;
    }

    void OnMouseDrag()
    {
        if (gameObject.transform.position.x <= 0.8f)
        {
            if (gameObject.transform.position.x >= -6f)
            {
                // Only x follows the pointer. The screen y and depth from the press are reused,
                // and dist.z gives ScreenToWorldPoint the camera distance. Moves happen only while
                // x is between -6 and 0.8.
                Vector3 curPos = new Vector3(Input.mousePosition.x - posX, dist.y, dist.z);
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(curPos);
                transform.position = worldPos;
            }
        }
    }

    void Update()
    {
        // Outside the x range -6.5 to 0.8, the hero is placed back at (-3, -0.62).
        if (gameObject.transform.position.x > 0.8f || gameObject.transform.position.x < -6.5f)
        {
            Vector3 retusnPosition = new Vector3(-3f, -0.62f, 0f);
            gameObject.transform.position = retusnPosition;
        }
    }
}
