using UnityEngine;
using DG.Tweening;

/// <summary>
/// Reward ruby.
/// upgradeItem 코인을 먹었을 때, 코인 위치에서 메인 화면 루비 옆으로 이동.
///
/// ItemUpgradeManager와 함께 제작
/// </summary>
public class RewardRuby : MonoBehaviour {

    ItemUpgradeManager itemUpgradeManagerScript;

    private void Awake() 
    {
        itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();
    }

    // Use this for initialization
    void Start () 
    {
        RewardScaleMotion();
    }

    /// <summary>
    /// The scale change is relative and repeats 100 yoyo loops of 0.6 seconds each, so the pulse
    /// stops after about 60 seconds.
    /// </summary>
    private void RewardScaleMotion()
    {
        //왔다갔다 Scale 모션
        transform.DOScale(0.1f, 0.6f).SetEase(Ease.InOutQuad).SetLoops(100, LoopType.Yoyo).SetRelative();
    }

    //upgradeItem을 얻었을 때의 지점에서 아이콘 이동
    void OnMouseDown()
    {
        // The move is relative, so the end point depends on where the icon started.
        transform.DOLocalMove(new Vector3(4f, 3.1f, 0), 0.7f).SetEase(Ease.InOutQuad).SetRelative();

        // This delay matches the 0.7 second move, so the reward is given when the icon arrives.
        Invoke("RewardAction", 0.7f);

        SoundManager.Instance.PlaySound(SoundManager.Instance.getRubyClip);
    }

    private void RewardAction()
    {
        itemUpgradeManagerScript.AutoRubyRewardAction();
    }

    // Update is called once per frame
    void Update () 
    {
    }
}
