/*
 * Compares the app's version number with the server version in title data and raises either a
 * passed or a failed callback.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class VersionDetection : MonoBehaviour, IPlayFabLoginParticipantTitle
{
	public System.Action OnVersionPassed;
	public System.Action OnVersionFailed;
	
	public float version = 1.0f;
	public string ServerVersionKey_iOS = "version_iOS";
	public string ServerVersionKey_Android = "version_Android";
	
	/// <summary>
	/// PlayFabLogin gathers these keys into its title data request.
	/// </summary>
	public List<string> GetTitleDataKeys ()
	{
		return new List<string>() {ServerVersionKey_iOS, ServerVersionKey_Android};
	}
	
	public void TitleDataReceived(GetTitleDataResult result)
	{
		float serverVersion = 0.0f;
		// Only the Android key is read here. If it is missing, the dictionary indexer throws and
		// neither callback fires. For example, version 1.0 against a server value of "1.2" raises
		// OnVersionFailed.
		serverVersion = float.Parse(result.Data[ServerVersionKey_Android], System.Globalization.CultureInfo.InvariantCulture);

		if(version >= serverVersion)
		{
			if(OnVersionPassed != null)
				OnVersionPassed();
		}
		else
		{
			if(OnVersionFailed != null)
				OnVersionFailed();
		}
	}
}
