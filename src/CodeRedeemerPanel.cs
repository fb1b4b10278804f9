using System;
using UnityEngine;

/// <summary>
/// The code (coupon) window. Each reward a redeemed code grants is raised as OnCodeReward(type,
/// amount), with the type codes of GUIManager.GiveReward.
/// </summary>
public class CodeRedeemerPanel : MonoBehaviour
{
    public event Action<int, int> OnCodeReward;
}
