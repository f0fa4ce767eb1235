/*
 * Controls the move on/off toggle once it has been bought. ActivationCheck shows the control when
 * "moveItemActivate" is 1 and applies the saved "moveOnOff" string. OnOffUiRefresh sets the icon
 * and text, saves the state and copies it into HeroInfoManager.moveCheck, so each toggle is stored
 * immediately.
 */
using UnityEngine;
using I2.Loc;

public class MoveManager : MonoBehaviour {


    public GameObject iconMoveController;

    public UISprite iconSprite;
    public UILabel iconConditionLabel;
    


    public int activateCheckNum;
    public string onOffCondition;



	// Use this for initialization
	void Start () {

        ActivationCheck();
	}



    public void ActivationCheck()
    {
        activateCheckNum = StatController.instance.GetPrefsInt("moveItemActivate");
        onOffCondition = StatController.instance.GetPrefsString("moveOnOff");
        
        // Copied here before the refresh below, which writes the normalized "on" or "off" back.
        HeroInfoManager.Instance.moveCheck = onOffCondition;

        if (activateCheckNum == 1)
        {
            iconMoveController.SetActive(true);
        }
        else
        {
            iconMoveController.SetActive(false);
        }

        OnOffUiRefresh();
    }



    public void MoveOnOff()
    {
        // Only "on" counts as on; any other value flips to "on".
        if (onOffCondition == "on")
        {
            
            onOffCondition = "off";
            
            OnOffUiRefresh();
        }
        else
        {
            onOffCondition = "on";

            OnOffUiRefresh();
        }

        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }


    /// <summary>
    /// Any state other than "on" is shown and saved as "off", so ActivationCheck also turns an
    /// unknown saved value into "off".
    /// </summary>
    private void OnOffUiRefresh()
    {
        if (onOffCondition == "on")
        {
            iconSprite.spriteName = "icon_move_on";
            iconConditionLabel.text = ScriptLocalization.Get("Items/move_on");

            StatController.instance.SetPrefs("moveOnOff", "on");
            HeroInfoManager.Instance.moveCheck = "on";
        }
        else
        {
            iconSprite.spriteName = "icon_move_off";
            iconConditionLabel.text = ScriptLocalization.Get("Items/move_off");

            StatController.instance.SetPrefs("moveOnOff", "off");
            HeroInfoManager.Instance.moveCheck = "off";
        }
    }


	// Update is called once per frame
	void Update () {
	
	}



}
