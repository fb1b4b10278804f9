/*
 * Sets a crusade level button's lock marker, done marker and clickability. It compares Level with
 * the guild's unlocked crusade and with the player's reached level. Only the level right after
 * CrusadeReached, when the guild has unlocked it, is made interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrusadeLevelButton : MonoBehaviour {

    public int Level;
    public Button button;
    public Color NotReached_Color;
    public Color Reached_Color;
    public Image Lock_Image;
    public Image Done_Image;
	// Use this for initialization
	void Start () {

        RefreshStatus();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RefreshStatus()
    {
        // Later checks can override this lock state, so the order of the blocks matters.
        if (Level > GuildManager.instance.GuildCrusade)
        {
            Lock_Image.gameObject.SetActive(true);
        }
        else
        {
            Lock_Image.gameObject.SetActive(false);
        }

        // Example: with CrusadeReached 3 and GuildCrusade 5, level 4 becomes active, levels 5 and
        // up are disabled, and levels 1–3 show done. If GuildCrusade were 3, level 4 would stay
        // locked and keep its previous interactable value.
        if (Level == (PlayerManager.instance.CrusadeReached+1) && GuildManager.instance.GuildCrusade >= Level)
        {
            Lock_Image.gameObject.SetActive(false);
            Done_Image.gameObject.SetActive(false);
            button.interactable = true;
        }

        if (Level > (PlayerManager.instance.CrusadeReached+1))
        {
            button.interactable = false;
        }

        if(Level < (PlayerManager.instance.CrusadeReached+1))
        {
            Done_Image.gameObject.SetActive(true);
            Lock_Image.gameObject.SetActive(false);
            button.interactable = false;
        }   
    }

    public void Clicked()
    {
        // The condition is checked again here because either value may have changed since
        // RefreshStatus last ran.
        if (Level == (PlayerManager.instance.CrusadeReached+1) && GuildManager.instance.GuildCrusade >= Level)
        {
            GuildManager.instance.CrusadeLevelClicked(Level);
        }       
    }
}
