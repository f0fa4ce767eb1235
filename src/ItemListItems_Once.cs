/*
 * Shows a one-time purchase entry and buys it. OnEnable reads the saved flag named by
 * activateDataName and shows either the purchased label or the buy button with its price.
 * PurchaseMoveControl charges gold or rubies; on success PurchaseAction sets "moveItemActivate" to
 * 1, swaps the button for the label and has MoveManager re-check so its control appears.
 */
using UnityEngine;

public class ItemListItems_Once : MonoBehaviour {


    public GameObject purchaseBt;
    public GameObject purchasedLabel;
    public UILabel priceLabel;

    public int itemPriceNum;
    public string purchsePointType;
    public string activateDataName;

    private MoveManager moveManagerScript;


    void Awake()
    {
        // Needs a scene object named MoveManager; looked up in Awake so it is ready before any
        // purchase.
        moveManagerScript = GameObject.Find("MoveManager").GetComponent<MoveManager>();
    }




	// Use this for initialization
    void OnEnable()
    {
        int checkNum = StatController.instance.GetPrefsInt(activateDataName);

        // Only a saved 1 counts as bought; any other value shows the button and price.
        if (checkNum == 1)
        {
            purchaseBt.SetActive(false);
            purchasedLabel.SetActive(true);
        }
        else
        {
            purchaseBt.SetActive(true);
            purchasedLabel.SetActive(false);
            priceLabel.text = itemPriceNum.ToString();
        }
    }


	void Start () {
	
	}


    public void PurchaseMoveControl()
    {
        // The price must not exceed the balance of the matching currency; a failed check charges
        // nothing and only plays the button sound.
        if (itemPriceNum <= CoinManager.Instance.Coins && purchsePointType == "gold")
        {
            CoinManager.Instance.RemoveCoins(itemPriceNum);
            PurchaseAction();
        }
        else if (itemPriceNum <= CoinManager.Instance.Rubys && purchsePointType == "ruby")
        {
            CoinManager.Instance.RemoveRubys(itemPriceNum);
            PurchaseAction();
        }
        else
        {
            Debug.Log("No Coins~~!!!");
            SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        }
    }

    private void PurchaseAction()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        
        StatController.instance.SetPrefs("moveItemActivate", 1);

        purchaseBt.SetActive(false);
        purchasedLabel.SetActive(true);

        moveManagerScript.ActivationCheck();
    }


	// Update is called once per frame
	void Update () {
	
	}


    
}
