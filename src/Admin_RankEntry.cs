/*
 * A UI row showing one ranked player's details; clicking copies the row's ID and name into the
 * shared Admin instance's fields, then requests that player's deck.
 */
using UnityEngine;
using UnityEngine.UI;

public class Admin_RankEntry : MonoBehaviour
{
   
    public Text Rank;
    public Text ValorGems;
    public Text Name;
    public Text ID;
    public Button Choose;

    public Admin_RankEntry() { }

    public void RefreshEntry()
    {
       
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ChooseClicked()
    {
        Admin.instance.playfabID_Input.text = ID.text.ToString();
        Admin.instance.PlayerName.text = Name.text.ToString();
        // Runs after both Admin fields are set, so they already hold this row's ID and name.
        Admin.instance.GetOponentDeck();
    }
}
