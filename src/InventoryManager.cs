using System.Collections.Generic;
using UnityEngine;
using PlayFab.ClientModels;

/// <summary>
/// The player's inventory items (gifts granted on the server); PlayfabManager.GetUserGifts fills
/// ItemList.
/// </summary>
public class InventoryManager : MonoBehaviour
{
    private static InventoryManager _instance;
    public static InventoryManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryManager>();
            }
            return _instance;
        }
    }

    public List<ItemInstance> ItemList = new List<ItemInstance>();
}
