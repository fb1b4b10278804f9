/*
 * Holds references to a new-game promotion panel, its icon, title, description, link and reward
 * amount objects. None of the public methods here changes any of them; ShowNewGameAd only reads
 * the tutorial flag.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class LantelinLauncher : MonoBehaviour {

    public GameObject NewGamePanel;
    public Image Game_Icon;
    public Text Link_Button_Text;
    public Text Desc_Text;
    public Text Title_Text;
    public Text RewardAmount_Text;
    public GameObject RewardAmount_GO;

    public void CheckForNewGameLantelin()
    {
    }

    

    // Update is called once per frame
    void Update () {
		
	}

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
      
    }



    public void ShowNewGameAd()
    {
        // The check on PlayerManager.instance.IsTutorialDone has no effect, because the branch is
        // empty.
        if (PlayerManager.instance.IsTutorialDone)
        {
        }        
    }

    public void NewGameTapped()
    {
    }

    public void ShowNewMessage(BrivaVia.Messenger msg)
    {
        
    }

}
