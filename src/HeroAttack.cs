/*
 * Animates one attack effect toward the boss during a defense fight with a relative jump, a scale
 * pulse and a spin, and destroys it one second later. Outside defense mode it destroys itself at
 * once.
 */
using UnityEngine;
using DG.Tweening;

public class HeroAttack : MonoBehaviour
{
    float targetPosition;
    GameObject bossObject;
    // Use this for initialization
    void Start()
    {
        AttackEffectAction();
    }

    void AttackEffectAction()
    {
        if (HeroInfoManager.Instance.monsterDefenseMode)
        {
            bossObject = GameObject.FindGameObjectWithTag("boss");
            float bossPositionX = bossObject.transform.position.x;
            float bossPositionY = bossObject.transform.position.y;

            float effectObjectPositionX = gameObject.transform.position.x;
            float effectObjectPositionY = gameObject.transform.position.y;

            // The relative offset is the boss position minus the effect's own position divided by
            // 2.5: a boss at (7, 0) and an effect at (-2.5, -1) give an offset of (8, 0.4), so it
            // lands at (5.5, -0.6).
            transform.DOJump(new Vector3(bossPositionX - (effectObjectPositionX / 2.5f), bossPositionY - (effectObjectPositionY / 2.5f), 0f), 1.5f, 1, 0.8f).SetEase(Ease.InOutFlash).SetRelative();

            float targetSize = Random.Range(-0.3f, 0.6f);
            transform.DOScale(new Vector3(targetSize, targetSize, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();

            float targetAngle = Random.Range(-30f, -65f);
            
            transform.DORotate(new Vector3(0,0, targetAngle), 0.6f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuint).SetRelative();

            Invoke("DestroyEffect", 1f);
        }
        else
        {
            DestroyEffect();
        }

    }

    void DestroyEffect()
    {
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
