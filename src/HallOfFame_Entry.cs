/*
 * Row in the hall of fame that holds rank, valor and name texts; RefreshEntry swaps the rank
 * number for a crown for ranks one to three, and clicking opens the player's deck info.
 */
using UnityEngine;
using UnityEngine.UI;

public class HallOfFame_Entry : MonoBehaviour
{
    public string PlayerID;
    public Text Rank;
    public Text Valor;
    public Text Name;
    public GameObject CrownGold;
    public GameObject CrownSilver;
    public GameObject CrownBronze;

    public void RefreshEntry()
    {
        // Rank.text must hold an integer, since int.Parse throws otherwise; for example, rank 2
        // hides the number and shows the silver crown, and rank 4 or lower changes nothing.
        if(int.Parse(Rank.text) == 1)
        {
            this.Rank.gameObject.SetActive(false);
            this.CrownGold.gameObject.SetActive(true);
        }
        if(int.Parse(Rank.text) == 2)
        {
            this.Rank.gameObject.SetActive(false);
            this.CrownSilver.gameObject.SetActive(true);
        }
        if (int.Parse(Rank.text) == 3)
        {
            this.Rank.gameObject.SetActive(false);
            this.CrownBronze.gameObject.SetActive(true);
        }
    }

    
    void Start()
    {
    }
    
    void Update()
    {
    }

    public void ButtonClicked()
    {
        // Passes false here, where the guild member row passes true.
        GUIManager.instance.PlayerDeckInfoWindow.PlayerSelected(this.PlayerID, this.Name.text, false);
    }
}
