/*
 * Colours the status indicator of a chat roster entry for one of three states, using colours
 * assigned on the component.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChatStatus_Entry : MonoBehaviour {

    public Text PlayerName;
    public Color Online_Chatting_Color;
    public Color Online_Playing_Color;
    public Color Offline_Color;
    public Image Status_Image;

    public enum CHAT_STATUS
    {
        ONLINE_PLAYING,
        ONLINE_CHATTING,
        OFFLINE
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetStatus(CHAT_STATUS status)
    {
        // Each enum value maps to one colour field. The default branch leaves the current colour
        // untouched, which only happens for integer values cast into the enum.
        switch (status)
        {
            case CHAT_STATUS.ONLINE_PLAYING:
                Status_Image.color = Online_Playing_Color;
                break;
            case CHAT_STATUS.ONLINE_CHATTING:
                Status_Image.color = Online_Chatting_Color;
                break;
            case CHAT_STATUS.OFFLINE:
                Status_Image.color = Offline_Color;
                break;
            default:
                break;
        }
    }
}
