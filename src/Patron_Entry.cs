using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One patron row of the heirloom panel: the patron's heirloom cards (level 0 ids) and their power.
/// </summary>
public class Patron_Entry : MonoBehaviour
{
    public Text PatronName_Text;
    public Text Rank_Text;
    public List<int> CardIDs = new List<int>();
    public List<Card> Cards = new List<Card>();

    /// <summary>
    /// Shows one card per id (as many as there are card places), owned by its patron so that the
    /// heirloom bonus applies.
    /// </summary>
    public void Setup()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            bool used = i < CardIDs.Count;
            Cards[i].MyGO.SetActive(used);
            if (used)
            {
                string patronID;
                PlayerManager.instance.Heirloom_CardID_PatronID.TryGetValue(CardIDs[i], out patronID);
                Cards[i].OwnerPlayfaID = patronID;
                Cards[i].Card_ID_by_INT = CardIDs[i];
            }
        }
    }

    /// <summary>
    /// Damage plus health of the cards Setup has shown.
    /// </summary>
    public int GetCardPower()
    {
        int power = 0;
        for (int i = 0; i < Cards.Count && i < CardIDs.Count; i++)
            power += Cards[i].Damage + Cards[i].Health_Max;
        return power;
    }
}
