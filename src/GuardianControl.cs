/*
 * Cycles a guardian's Animator between Idle and Attack: one second after enabling, and every four
 * seconds after that, Attack is held for 1.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class GuardianControl : MonoBehaviour
{
	private Animator anim;

	private void AttackMotionRepeat()
	{
		base.StartCoroutine(this.AttackCondition());
	}

	private IEnumerator AttackCondition()
	{
		this.anim.SetBool("Idle", false);
		this.anim.SetBool("Attack", true);
		yield return new WaitForSeconds(1.5f);
		this.anim.SetBool("Attack", false);
		this.anim.SetBool("Idle", true);
	}

	private void OnDisable()
	{
		// Cancelling here keeps each re-enable from stacking another repeating schedule on top of
		// the old one.
		base.CancelInvoke();
		base.StopAllCoroutines();
	}

	private void OnEnable()
	{
		this.anim = base.GetComponent<Animator>();
		base.InvokeRepeating("AttackMotionRepeat", 1f, 4f);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
