using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// The code (coupon) window. The typed code is redeemed on the server; each catalog item it grants
/// ("Gems_4000", "Card_Legendary", ...) is raised as OnCodeReward(type, amount), with the type codes
/// of GUIManager.GiveReward (an item of no known kind raises -1).
/// </summary>
public class CodeRedeemerPanel : MonoBehaviour
{
    public event Action<int, int> OnCodeReward;
    public InputField Code_Input;

    static readonly List<string> RewardTypes = new List<string> { "Gems", "Gold", "Dust", "Meat", "Ticket", "Card_Epic", "Card_Legendary", "Card_Mythical",
        "Shards_Rare", "Shards_Epic", "Shards_Legendary", "Shards_Mythical", "Shards_Primal" };

    public void RedeemClicked()
    {
        PlayFabClientAPI.RedeemCoupon(new RedeemCouponRequest { CouponCode = Code_Input.text.Trim() }, RedeemCallback, (error) =>
        {
            PlayfabManager.instance.OnPlayFabError(error);
            GUIManager.instance.ShowMessage(error.ErrorMessage);
        });
    }

    /// <summary>
    /// "Dust_50000" gives type 2 and 50000; an id without a number ("Card_Legendary") gives amount 1.
    /// </summary>
    void RedeemCallback(RedeemCouponResult result)
    {
        Code_Input.text = string.Empty;
        foreach (ItemInstance item in result.GrantedItems)
        {
            Debug.Log("CodeRedeemerPanel - granted " + item.ItemId);
            string kind = item.ItemId;
            int amount = 1;
            int cut = kind.LastIndexOf('_');
            if (cut > 0 && int.TryParse(kind.Substring(cut + 1), out amount))
                kind = kind.Substring(0, cut);
            else
                amount = 1;
            OnCodeReward(RewardTypes.IndexOf(kind), amount);
            // A paid item leaves the inventory, which holds only gifts still to be claimed.
            if (RewardTypes.Contains(kind))
                PlayFabClientAPI.ConsumeItem(new ConsumeItemRequest { ItemInstanceId = item.ItemInstanceId, ConsumeCount = 1 },
                    (consumed) => PlayfabManager.instance.GetUserGifts(), PlayfabManager.instance.OnPlayFabError);
        }
    }
}
