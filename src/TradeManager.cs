/*
 * Gives access to one TradeManager found in the scene, and swaps the main menu canvas for the
 * trade canvas when the trade window is opened.
 */
using UnityEngine;


public class TradeManager : MonoBehaviour {

    // PUBLIC OBJECTS
    public GameObject TradeCanvas_GO;
    public GameObject MainMenuCanvas_GO;

    private static TradeManager _instance;
    public static TradeManager instance
    {
        get
        {
            // If the scene has no TradeManager, FindObjectOfType returns null, so the search runs
            // again on each later access.
            if (_instance == null)
            {
                _instance = FindObjectOfType<TradeManager>();
            }
            return _instance;
        }
    }

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void  ShowTradeWindow()
    {
        // The trade canvas is shown and the main menu canvas hidden, so only one of them is
        // active.
        TradeCanvas_GO.SetActive(true);
        MainMenuCanvas_GO.SetActive(false);
    }
}
