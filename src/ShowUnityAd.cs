using UnityEngine;

/// <summary>
/// The last stand's video-ad button (GUIManager.LastStand_AD_Button).
/// </summary>
public class ShowUnityAd : MonoBehaviour
{
}
