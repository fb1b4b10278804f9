/*
 * Lets a type receive a PlayFab user inventory result through one callback.
 */
using PlayFab.ClientModels;

public interface IPlayFabLoginParticipantInventory
{
    void InventoryReceived(GetUserInventoryResult result);
}
