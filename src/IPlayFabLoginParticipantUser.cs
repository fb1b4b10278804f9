/*
 * Lets a type receive a PlayFab user data result through one callback.
 */
using PlayFab.ClientModels;

public interface IPlayFabLoginParticipantUser
{
    void UserDataReceived(GetUserDataResult result);
}
