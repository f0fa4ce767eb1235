/*
 * Each time the result popup is enabled, it waits three seconds and then either quits the
 * application for a "restore" result or closes itself through NavigationManager.
 */
using UnityEngine;

public class ServerResultPopUp : MonoBehaviour
{
	private NavigationManager navigationManagerScript;

	private void Awake()
	{
		this.navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
	}

	private void OnEnable()
	{
		if (this.navigationManagerScript.resultPopType == "restore")
		{
			base.Invoke("GameQuit", 3f);
		}
		else
		{
			base.Invoke("ResultPopClose", 3f);
		}
	}

	private void Update()
	{
	}

	private void ResultPopClose()
	{
		this.navigationManagerScript.SuccessSavePopClose();
	}

	private void GameQuit()
	{
		Application.Quit();
	}
}
