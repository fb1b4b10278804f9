using UnityEngine;

/// <summary>
/// The dungeon; exploring its next floor costs EXPLORE_MEAT_PRICE meat.
/// </summary>
public class DungeonManager : MonoBehaviour
{
    private static DungeonManager _instance;
    public static DungeonManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<DungeonManager>();
            }
            return _instance;
        }
    }

    public int EXPLORE_MEAT_PRICE = 10;
}
