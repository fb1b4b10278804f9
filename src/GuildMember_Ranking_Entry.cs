/*
 * Row in a guild member ranking that holds a player's ID and stat texts; clicking it opens the
 * deck info window for that player, passing true.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildMember_Ranking_Entry : MonoBehaviour
{
    public string PlayerID;
    public Text CrusadeReached;
    public Text Name;
    public Text Honor;
    public Text WinRate;
    public Text Donate;
    public Button ButtonPlayer;

    
    void Start()
    {
    }
    void Update()
    {
    }

    public void ButtonClicked()
    {
        GUIManager.instance.PlayerDeckInfoWindow.PlayerSelected(this.PlayerID, this.Name.text, true);
    }
}
