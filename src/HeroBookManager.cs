/*
 * Switches the hero book between its thumbnail list and its detail view, spawning a background
 * effect when the detail opens and destroying one tagged effect when it closes.
 */
using System;
using UnityEngine;

public class HeroBookManager : MonoBehaviour
{
	public GameObject heroThumbList;

	public GameObject heroDetailView;

	public GameObject heroBackEffect;

	private int heroNum;

	public void CloseDetail()
	{
		UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("CallBgEffect"));
		this.heroThumbList.SetActive(true);
		this.heroDetailView.SetActive(false);
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	public void OpenDetail()
	{
		UnityEngine.Object.Instantiate(this.heroBackEffect, new Vector3(1f, 0f, 0f), Quaternion.identity);
		this.heroThumbList.SetActive(false);
		this.heroDetailView.SetActive(true);
	}

	private void OnEnable()
	{
		// Each time the book is shown, it starts on the list.
		this.heroThumbList.SetActive(true);
		this.heroDetailView.SetActive(false);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
