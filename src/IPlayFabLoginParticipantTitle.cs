/*
 * Lets a type supply a list of title data keys and receive a PlayFab title data result.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;

public interface IPlayFabLoginParticipantTitle
{
    List<string> GetTitleDataKeys();
    void TitleDataReceived(GetTitleDataResult result);
}
