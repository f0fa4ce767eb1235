/*
 * Shows the sound setting on a button: a green ON sprite when StatController's SoundToggle is 1
 * and a gray OFF for any other value. It refreshes on Start, on enable and after each click
 * toggles the mute.
 */
using UnityEngine;

public class SoundMuteButton : MonoBehaviour {

	public UISprite soundMuteButtion;
	public UILabel soundMuteLabel;

	// Use this for initialization
	void Start () 
	{
		ButtonCondition ();
	}

	void OnEnable ()
	{
		ButtonCondition ();
	}

	void OnClick()
	{
		SoundManager.Instance.ToggleMute();
		ButtonCondition ();
	}

	void ButtonCondition ()
	{
		var toggleCheck = StatController.instance.GetPrefsInt ("SoundToggle");

		if(toggleCheck == 1)
		{
			soundMuteButtion.spriteName = "bt_green";
			soundMuteLabel.text = "ON";
		}
		else	// 0일 떄.
		{
			soundMuteButtion.spriteName = "bt_gray_small2";
			soundMuteLabel.text = "OFF";
		}
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
