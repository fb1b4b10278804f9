using UnityEngine;

/// <summary>
/// The arena. Its rewards are granted on the server (Admin's valor rewards); nothing here is left
/// to claim until a reward says otherwise.
/// </summary>
public class ArenaManager : MonoBehaviour
{
    private static ArenaManager _instance;
    public static ArenaManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ArenaManager>();
            }
            return _instance;
        }
    }

    public bool Already_Reward_Claimed = true;
}
