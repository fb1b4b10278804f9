/*
 * Shows one chat message and styles the sender's name by paragon level. Clicking the entry opens
 * the sender's deck info. SetupEntry reads ParagonLevel when it is called, so ParagonLevel has to
 * be assigned first. PlayfabID and the name text are what ButtonClicked passes on.
 */
using UnityEngine;
using UnityEngine.UI;
public class Chat_Entry : MonoBehaviour {

    public Outline PlayerName_Outline;
    public int ParagonLevel;
    public string PlayfabID;
    public Text PlayerName;
    public Text Body;
    public GameObject ParagonLevel_GO;
    public Text Paragon_Level_Text;
    public Image PlayerNameBack_Image;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
	
	}
    /// <summary>
    /// Styling rises in tiers. Levels 1–5 set only the name colour. Levels 6–11 fix the name as
    /// yellow and vary the outline. Levels 12–17 also fix the outline as red and vary the
    /// background. Level 17 and every level above it look the same. Zero or negative levels change
    /// no colour, so any earlier styling stays.
    /// </summary>
    public void SetupEntry()
    {
        if (ParagonLevel == 1)
        {
            PlayerName.color = Color.green;
        }
        else if (ParagonLevel == 2)
        {
            PlayerName.color = new Color32(76, 137, 222, 255);
        }
        else if (ParagonLevel == 3)
        {
            PlayerName.color = new Color32(129, 32, 232, 255);
        }
        else if (ParagonLevel == 4)
        {
            PlayerName.color = new Color32(230, 97, 21, 255);
        }
        else if (ParagonLevel == 5)
        {
            PlayerName.color = Color.red;
        }
        else if (ParagonLevel == 6)
        {
            PlayerName.color = Color.yellow;
        }
        else if (ParagonLevel == 7)
        {
            // The outline colours for levels 7–11 repeat the name colours of levels 1–5. For
            // example, level 8 gets the blue outline that level 2 uses as its name colour.
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = Color.green;
        }
        else if (ParagonLevel == 8)
        {
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = new Color32(76, 137, 222, 255);
        }
        else if (ParagonLevel == 9)
        {
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = new Color32(129, 32, 232, 255);
        }
        else if (ParagonLevel == 10)
        {
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = new Color32(230, 97, 21, 255);
        }
        else if (ParagonLevel == 11)
        {
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = Color.red;
        }
        else if (ParagonLevel == 12)
        {
            // The backgrounds for levels 12–16 follow the same green, blue, purple, orange, red
            // order, and level 17 adds yellow.
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = Color.red;
            PlayerNameBack_Image.color = Color.green;
        }
        else if (ParagonLevel == 13)
        {
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = Color.red;
            PlayerNameBack_Image.color = new Color32(76, 137, 222, 255);
        }
        else if (ParagonLevel == 14)
        {
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = Color.red;
            PlayerNameBack_Image.color = new Color32(129, 32, 232, 255);
        }
        else if (ParagonLevel == 15)
        {
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = Color.red;
            PlayerNameBack_Image.color = new Color32(230, 97, 21, 255);
        }
        else if (ParagonLevel == 16)
        {
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = Color.red;
            PlayerNameBack_Image.color = Color.red;
        }
        else if (ParagonLevel == 17)
        {
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = Color.red;
            PlayerNameBack_Image.color = Color.yellow;
        }
        else if (ParagonLevel > 17)
        {
            PlayerName.color = Color.yellow;
            PlayerName_Outline.effectColor = Color.red;
            PlayerNameBack_Image.color = Color.yellow;
        }

        // The badge is hidden for levels of 0 or below, but its text is still set, for example to
        // "0".
        ParagonLevel_GO.SetActive(ParagonLevel > 0);
        Paragon_Level_Text.text = ParagonLevel.ToString();
    }
    public void ButtonClicked()
    {
        // The name comes from the Text component, so it is whatever was last written there rather
        // than a separate stored value.
        GUIManager.instance.PlayerDeckInfoWindow.PlayerSelected(this.PlayfabID, PlayerName.text, false);
    }
}
