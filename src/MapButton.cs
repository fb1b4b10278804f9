using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A campaign level on the map: its stars are the difficulty beaten there (DiffReached), and it
/// opens once the levels before it are beaten.
/// </summary>
public class MapButton : MonoBehaviour
{
    public int Level;
    public Button button;
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;

    /// <summary>
    /// Adds this level's stars to MapManager.TotalStars, which RefreshMap has reset first.
    /// </summary>
    public void RefreshStars()
    {
        int stars = MapManager.instance.DiffReached[Level - 1];
        Star1.SetActive(stars >= 1);
        Star2.SetActive(stars >= 2);
        Star3.SetActive(stars >= 3);
        MapManager.instance.TotalStars += stars;
        button.interactable = Level <= PlayerManager.instance.MaxMapLevel_reached;
    }
}
