/*
 * Drives the defense stage's UI: it toggles the cover and game-over panels, loads the Village
 * scene on request, and every frame rewrites the gold and ruby labels from CoinManager with
 * thousands separators.
 */
using UnityEngine;
using UnitySDK;
using SA.Common.Pattern;
using UnityEngine.SceneManagement;

public class DefenseStageManager : MonoBehaviour {

    public UILabel goldLabel;
    public UILabel rubyLabel;
    public GameObject coverObject;
    public GameObject gameOverPopup;

	// Use this for initialization
	void Start () {
	
	}
	
    public void CoverOpen() {
        coverObject.SetActive(true);
    }

    public void CoverClose() {
        coverObject.SetActive(false);
    }

    public void GameOverOpen() {
        gameOverPopup.SetActive(true);
    }

    public void GameOverClose() {
        gameOverPopup.SetActive(false);
    }

    //numberCheck
    private void RefreshPointLabel()
    {
        goldLabel.text = GetCommaText(CoinManager.Instance.Coins);
        rubyLabel.text = GetCommaText(CoinManager.Instance.Rubys);
    }
    public string GetCommaText(int number)
    {
        // "#,##0" groups thousands, so 1234567 gives "1,234,567"; a value of 0 gives "0".
        return string.Format("{0:#,##0}", number);
    }

    public void GoVillage() {        
        SceneManager.LoadScene("Village");
    }
	
	// Update is called once per frame
	void Update () {
        // Refreshing every frame means the labels follow any change to the coin totals within a
        // frame, wherever it is made.
        RefreshPointLabel();
	}
}
