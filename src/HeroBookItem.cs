/*
 * Shows one hero-book slot with its name and picture once the player's collected hero count
 * reaches its id, and as a hidden blank slot otherwise; clicking an unlocked slot records its id
 * and opens the detail view.
 */
using I2.Loc;
using UnityEngine;

public class HeroBookItem : MonoBehaviour
{
	public UISprite heroSprite;

	public UILabel heroNameLabel;

	public UILabel hiddenNameLabel;

	public int heroIdNum;

	private HeroBookManager heroBookManagerScript;

	private void Awake()
	{
	}

	private void OnClick()
	{
		if (HeroInfoManager.Instance.heroesGetNum >= this.heroIdNum)
		{
			HeroInfoManager.Instance.detailViewHeroNum = this.heroIdNum;
			this.heroBookManagerScript.OpenDetail();
		}
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	private void OnEnable()
	{
		this.heroBookManagerScript = GameObject.Find("Pop_HeroBook").GetComponent<HeroBookManager>();
		this.heroNameLabel.gameObject.SetActive(false);
		this.hiddenNameLabel.gameObject.SetActive(false);
		// Heroes unlock in id order: with heroesGetNum at 4, ids 1 to 4 are revealed and ids 5
		// onward stay hidden.
		if (HeroInfoManager.Instance.heroesGetNum < this.heroIdNum)
		{
			this.hiddenNameLabel.gameObject.SetActive(true);
			this.heroSprite.spriteName = "hero_blank";
		}
		else
		{
			this.heroNameLabel.gameObject.SetActive(true);
			this.heroNameLabel.text = ScriptLocalization.Get(string.Concat("HeroInfo/heroname", this.heroIdNum.ToString()));
			this.heroSprite.spriteName = string.Concat("hero", this.heroIdNum.ToString());
		}
	}

	private void Update()
	{
	}
}
