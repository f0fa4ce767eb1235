/*
 * Removes enemies tagged "EnemyLeft" that overlap this object's trigger, but only while
 * enemyCheckCondition is "check". It marks each removal with three effect prefabs held by the
 * EnemyManager found in Awake.
 */
using UnityEngine;

public class AttackLeft : MonoBehaviour
{
    /// <summary>
    /// Gate for OnTriggerStay2D. Start sets it to "ready", which disables destruction, and only the
    /// exact string "check" enables it.
    /// </summary>
    public string enemyCheckCondition;
    private EnemyManager enemyManagerScript;
    void Awake()
    {
        enemyManagerScript = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
    }
    void Start()
    {
        enemyCheckCondition = "ready";
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (enemyCheckCondition == "check")
        {
            if (other.tag == "EnemyLeft")
            {
                Destroy(other.gameObject);

                // Effects are placed relative to this object, not the enemy: the destroy effect
                // 0.2 left and 0.2 below, the attack effect 0.1 left, and the extra effect at its
                // own position.
                float effectPositionX = gameObject.transform.position.x - 0.2f;
                float effectPositionY = gameObject.transform.position.y - 0.2f;

                Vector3 effectPosition = new Vector3(effectPositionX, effectPositionY, 0f);
                Instantiate(enemyManagerScript.enemyDestroyLeft[0], effectPosition, Quaternion.identity);

                float effectPositionX2 = gameObject.transform.position.x - 0.1f;
                float effectPositionY2 = gameObject.transform.position.y - 0f;

                Vector3 effectPosition2 = new Vector3(effectPositionX2, effectPositionY2, 0f);
                Instantiate(enemyManagerScript.attackEffectLeft, effectPosition2, Quaternion.identity);

                float effectPositionX3 = gameObject.transform.position.x + 0f;
                float effectPositionY3 = gameObject.transform.position.y + 0f;

                Vector3 effectPosition3 = new Vector3(effectPositionX3, effectPositionY3, 0f);
                Instantiate(enemyManagerScript.attackEffectAdd, effectPosition3, Quaternion.identity);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
