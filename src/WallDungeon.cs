/*
 * Pushes any collider that stays in this trigger back from the wall named by wallName, except
 * objects tagged slimeAttack.
 */
using UnityEngine;
using DG.Tweening;

public class WallDungeon : MonoBehaviour
{
	public string wallName;

	void OnTriggerStay2D(Collider2D other)
	{
		// Every physics step with an overlap starts a new 0.1 s relative move: 0.7 units
		// vertically for top and bottom, or 1 unit horizontally for left and right. Any other
		// wallName does nothing.
		if ( other.gameObject.CompareTag("slimeAttack") == false)
		{
			if(wallName == "top")
			{
				other.gameObject.transform.DOLocalMove(new Vector3(0, -0.7f, 0), 0.1f).SetEase(Ease.InOutCubic).SetRelative();
			}
			else if(wallName == "bottom")
			{
				other.gameObject.transform.DOLocalMove(new Vector3(0, 0.7f, 0), 0.1f).SetEase(Ease.InOutCubic).SetRelative();
			}
			else if(wallName == "right")
			{
				other.gameObject.transform.DOLocalMove(new Vector3(-1, 0, 0), 0.1f).SetEase(Ease.InOutCubic).SetRelative();
			}
			else if(wallName == "left")
			{
				other.gameObject.transform.DOLocalMove(new Vector3(1, 0, 0), 0.1f).SetEase(Ease.InOutCubic).SetRelative();
			}
		}
	}
}
