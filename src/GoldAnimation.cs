/*
 * Plays a one-second randomized hop and scale pulse on a spawned pickup, plays a gold or ruby
 * sound on start, then destroys the object.
 */
using DG.Tweening;
using UnityEngine;

public class GoldAnimation : MonoBehaviour
{
	public string pointType;

	private void CoinAction()
	{
		// The y offset falls between -1.5 and 0, so the pickup lands level with or below where it
		// spawned.
		Vector3 jumpOffset = new Vector3(Random.Range(-2f, 2f), Random.Range(-0f, -1.5f), 0f);
		float jumpPower = Random.Range(0.5f, 1.5f);
		base.gameObject.transform.DOJump(jumpOffset, jumpPower, 1, 1f, false).SetEase(Ease.InOutQuad).SetRelative();
		float scale = Random.Range(-0.3f, 0.5f);
		base.gameObject.transform.DOScale(new Vector3(scale, scale, 0f), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();
		// The destroy delay matches the one-second jump, so the object disappears as the hop ends.
		base.Invoke("DestroyCoin", 1f);
	}

	private void DestroyCoin()
	{
		Object.Destroy(base.gameObject);
	}

	private void Start()
	{
		this.CoinAction();
		// Any value other than "gold" plays the ruby clip.
		if (this.pointType != "gold")
		{
			SoundManager.Instance.PlaySound(SoundManager.Instance.rubySoundClip);
		}
		else
		{
			SoundManager.Instance.PlaySound(SoundManager.Instance.coinSoundClip);
		}
	}

	private void Update()
	{
	}
}
