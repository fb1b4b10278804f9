using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A star chest on the map: ChestsOpened[ChestNumber] is not 0 once it is opened; an unopened
/// chest is available when the map's stars reach StarsNeeded.
/// </summary>
public class MapChestButton : MonoBehaviour
{
    public int ChestNumber;
    public int StarsNeeded;
    public Button button;
    public GameObject Opened_GO;
    public Text StarsNeeded_Text;

    /// <summary>
    /// Runs after the map buttons have counted MapManager.TotalStars.
    /// </summary>
    public void RefreshAvailablility()
    {
        bool opened = MapManager.instance.ChestsOpened[ChestNumber] != 0;
        Opened_GO.SetActive(opened);
        StarsNeeded_Text.text = MapManager.instance.TotalStars + "/" + StarsNeeded;
        button.interactable = !opened && MapManager.instance.TotalStars >= StarsNeeded;
    }
}
