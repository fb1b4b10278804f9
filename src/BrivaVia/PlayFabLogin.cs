/*
 * Runs the PlayFab login and then waits for four checks before it reports success. It checks the
 * game version, multiple logins, soft bans and player behaviour. Login starts Facebook if needed,
 * then logs in with Facebook or with a stored device ID. On success it resets the gate flags and
 * starts server time, behaviour, title data, user data, inventory and Photon requests. Registered
 * participants receive the results. Each check's handler records its outcome in loginStatus and
 * calls TryPassGate_LoginSuccessful, which raises OnLoginSuccessEvent once all four are done.
 * After a clean login and each app resume, a delayed validation runs, and a failed re-validation
 * quits the app.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using System;
using Facebook.Unity;

namespace BrivaVia
{
	public class PlayFabLogin : MonoBehaviour
	{
		public event System.Action<LOGIN_STAUS> OnLoginSuccessEvent;
		public event System.Action<string> OnLoginFailEvent;
		public event System.Action<string> OnAccountBannedEvent;
		public event System.Action<float> OnLoginProgressChangedEvent;
		
		float progress;
		/// <summary>
		/// Progress only moves forward, so a call with 0.33 after 0.66 raises no event. Login
		/// resets the stored value to zero so that later steps report again.
		/// </summary>
		void TriggerProgress(float progress)
		{
			if(this.progress < progress)
			{
				this.progress = progress;
				if(OnLoginProgressChangedEvent != null)
					OnLoginProgressChangedEvent(this.progress);
			}
		}
		
		
		public VersionDetection versionDetection;
		
		public MultipleLoginDetection multipleLoginDetection;
		public SoftBanDetection softBanDetection;
		
		BehaviouralMonitor behaviouralMonitor;
		/// <summary>
		/// Never returns null: a missing or null monitor is replaced by
		/// BehaviouralMonitor.AlwaysFine().
		/// </summary>
		public BehaviouralMonitor BehaviouralMonitor
		{
			get
			{
				if(behaviouralMonitor == null)
					behaviouralMonitor = BehaviouralMonitor.AlwaysFine();
				return behaviouralMonitor;
			}
			set
			{
				if(value == null)
					behaviouralMonitor = BehaviouralMonitor.AlwaysFine();
				else
					behaviouralMonitor = value;
			}
		}
		/// <summary>
		/// The first read stores the device identifier in PlayerPrefs, and later logins reuse that
		/// stored value.
		/// </summary>
		string UniqueID
		{
			get
			{
				string uniqueID;
				if(PlayerPrefs.HasKey("UniqueID"))
				{
					uniqueID = PlayerPrefs.GetString("UniqueID");
				}
				else
				{
					uniqueID = SystemInfo.deviceUniqueIdentifier;
					PlayerPrefs.SetString("UniqueID", uniqueID);
					PlayerPrefs.Save();
				}
				return uniqueID;
			}
		}

		bool initialized = false;
		/// <summary>
		/// The initialized flag stops repeated Login calls from registering participants or
		/// subscribing handlers a second time. Without it, a single check result would open the
		/// gate more than once.
		/// </summary>
		void PreLogin()
		{
			if(initialized == false)
			{
				initialized = true;
				AddLoginParticipantTitle(versionDetection);
				AddLoginParticipantUser(multipleLoginDetection);
				AddLoginParticipantServerTime(multipleLoginDetection);
				AddLoginParticipantUser(softBanDetection);			
				Lantelin.PreLogin();
				versionDetection.OnVersionPassed += VersionPassed;
				versionDetection.OnVersionFailed += VersionFailed;
				multipleLoginDetection.OnMultipleLoginPassed += MultipleLoginPassed;
				multipleLoginDetection.OnMultipleLoginDetected += MultipleLoginDetected;
				softBanDetection.SoftBannedEvent += SoftBanned;
			}
		}
		List<IPlayFabLoginParticipantTitle> loginParticipantsTitle = new List<IPlayFabLoginParticipantTitle>();
		List<IPlayFabLoginParticipantUser> loginParticipantsUser = new List<IPlayFabLoginParticipantUser>();
		List<IPlayFabLoginParticipantServerTime> loginParticipantsServerTime = new List<IPlayFabLoginParticipantServerTime>();
		List<IPlayFabLoginParticipantInventory> loginParticipantsInventory = new List<IPlayFabLoginParticipantInventory>();
		
		public void AddLoginParticipantTitle(IPlayFabLoginParticipantTitle participant)
		{
			loginParticipantsTitle.Add(participant);
		}
		public void RemoveLoginParticipantTitle(IPlayFabLoginParticipantTitle participant)
		{
			loginParticipantsTitle.Remove(participant);
		}
		public void AddLoginParticipantUser(IPlayFabLoginParticipantUser participant)
		{
			loginParticipantsUser.Add(participant);
		}
		public void RemoveLoginParticipantUser(IPlayFabLoginParticipantUser participant)
		{
			loginParticipantsUser.Remove(participant);
		}
		public void AddLoginParticipantServerTime(IPlayFabLoginParticipantServerTime participant)
		{
			loginParticipantsServerTime.Add(participant);
		}
		public void RemoveLoginParticipantServerTime(IPlayFabLoginParticipantServerTime participant)
		{
			loginParticipantsServerTime.Remove(participant);
		}
		public void AddLoginParticipantInventory(IPlayFabLoginParticipantInventory participant)
		{
			loginParticipantsInventory.Add(participant);
		}
		public void RemoveLoginParticipantInventory(IPlayFabLoginParticipantInventory participant)
		{
			loginParticipantsInventory.Remove(participant);
		}
		
		/// <summary>
		/// Also called again from OnLoginError after an invalid Facebook token, which resets
		/// progress for the new attempt.
		/// </summary>
		public void Login()
		{
			progress = 0f;
			TriggerProgress(0f);
			
			PreLogin();
			Debug.Log("Lantelin.Login - FB initialized: " + FB.IsInitialized);
			if(!FB.IsInitialized)
			{
				FB.Init(InitDoneFB);
			}
			else
			{
				LoginChoice();
			}
		}

		void InitDoneFB()
		{
			// The one-second delayed Invoke runs LoginChoice by name, so renaming that method
			// breaks this path.
			Invoke("LoginChoice", 1f);
		}
		
		void LoginChoice()
		{
			Debug.Log("Lantelin.Login - LoginChoice() - PF login with fb = FB.IsLoggedIn: " + FB.IsLoggedIn);
			if(FB.IsLoggedIn) 
			{
				Login_Facebook();
			}
			else
			{
				LoginDevice();
			}
		}

		void LoginDevice()
		{
			Login_Android();
		}

		void Login_iOS()
		{
			PlayFabClientAPI.LoginWithIOSDeviceID(new LoginWithIOSDeviceIDRequest()
			{
				TitleId = PlayFabSettings.TitleId,
				CreateAccount = true,
				DeviceId = UniqueID,
				OS = SystemInfo.operatingSystem,
				DeviceModel = SystemInfo.deviceModel
			}, OnLoginSuccess, OnLoginError);
		}
		void Login_Android()
		{
			PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest()
			{
				TitleId = PlayFabSettings.TitleId,
				CreateAccount = true,
				AndroidDeviceId = UniqueID,
				OS = SystemInfo.operatingSystem,
				AndroidDevice = SystemInfo.deviceModel
			}, OnLoginSuccess, OnLoginError);
		}
		void Login_Editor()
		{
			Login_Android();
		}
		void Login_Facebook()
		{
			// CreateAccount is false here, so a Facebook user without an account gets
			// AccountNotFound, and OnLoginError then falls back to device login.
			PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest()
			{
				AccessToken = AccessToken.CurrentAccessToken.TokenString,
				TitleId = PlayFabSettings.TitleId,
				CreateAccount = false
			}, OnLoginSuccess, OnLoginError);
		}



		

		void OnLoginSuccess(LoginResult result)
		{
			Debug.Log("PlayFabLogin - Login successful. ID: " + result.PlayFabId + ", New: " + result.NewlyCreated);

			if(PlayfabManager.instance != null)
			{
				PlayfabManager.instance.PlayfabID = result.PlayFabId;
			}
			else
			{
				Debug.Log("*****ERORR PlayfabManager je NULL*******á");
			}

			TriggerProgress(0.33f);
			
			// The gate flags are cleared before the async checks start, so results from an earlier
			// login cannot open the gate for this one.
			multipleLoginPassed = false;
			versionCheckPassed = false;
			multipleLoginDetection.Reset();
			softBanPassed = false;
			playerBehaviourPassed = false;
			
			initThisStuff();

			
			// These requests all run at the same time, and their callbacks may arrive in any
			// order. The gate only cares that each check has finished.
			CheckPlayerBehaviour();
			LoadTitleData();
			LoadUserData();
			LoadInventory();

			if(ChatClientPhotonManager.instance != null)
			{
				PlayFabClientAPI.GetPhotonAuthenticationToken(new GetPhotonAuthenticationTokenRequest()
				{
					PhotonApplicationId = ChatClientPhotonManager.instance.PhotonAppID
				}, OnPhotonAuthenticationSuccess, OnPhotonAuthenticationFail);
			}
		}
		
		void OnPhotonAuthenticationSuccess(GetPhotonAuthenticationTokenResult result)
		{
			PlayfabManager.instance.PhotonAuthToken = result.PhotonCustomAuthenticationToken;
			ChatClientPhotonManager.instance.Connect();
		}
		void OnPhotonAuthenticationFail(PlayFabError error)
		{
			Debug.Log("PlayFabLogin - Photon authentication failed. Error: " + error.Error.ToString() + ", ErrorMessage: " + error.ErrorMessage);
		}



		private void OnLoginError(PlayFabError error)
		{
			Debug.Log("PlayFabLogin - Login failed. Error: " + error.Error.ToString() + ", ErrorMessage: " + error.ErrorMessage);
			// AccountNotFound retries with a device login, and AccountBanned is passed to
			// listeners with the server message.
			if(error.Error == PlayFabErrorCode.AccountNotFound)
			{
				LoginDevice();
			}
			else if(error.Error == PlayFabErrorCode.AccountBanned) //account is banned
			{
				if(OnAccountBannedEvent != null)
					OnAccountBannedEvent(error.ErrorMessage);	
			}
			else if(error.Error == PlayFabErrorCode.InvalidFacebookToken)
			{
				//invalid focebook token.. quitting FB and trying to log in again for anonymous
				Debug.Log("PlayFabLogin - Invalid Focebook Token. FB.Logout() and trying new Login()!");
				// After logout, Login goes straight to LoginChoice because FB is still
				// initialized, and that now picks device login.
				FB.LogOut();
				Login();
			}
			else
				if(OnLoginFailEvent != null)
					OnLoginFailEvent("PlayFabLogin - Can not log in PlayFab. Error: " + error.ErrorMessage);
		}
		
		
		
		
		/// <summary>
		/// Sets progress to 0.66 and requests server time, which feeds the server-time
		/// participants.
		/// </summary>
		void initThisStuff()
		{
			TriggerProgress(0.66f);
			LoadServerTime();
		}
		void GetCloudScriptUrlSuccess(ExecuteCloudScriptResult result)
		{
			Debug.Log("PlayFabLogin - CloudScript initialized");
			TriggerProgress(0.66f);
			LoadServerTime();
		}
		void GetCloudScriptUrlFail(PlayFabError error)
		{
			Debug.Log("PlayFabLogin - CloudScript initialization failed. Error: " + error.ErrorMessage);
			if(OnLoginFailEvent != null)
				OnLoginFailEvent("PlayFabLogin - CloudScript initialization failed. Error: " + error.ErrorMessage);					
		}	
		
		
		
		
		
		/// <summary>
		/// Hooks are added on each behaviour check and removed in every result handler, so handlers
		/// do not pile up across logins.
		/// </summary>
		void HookMonitor()
		{
			BehaviouralMonitor.PlayerFineEvent += PlayerBehaviourFine;
			BehaviouralMonitor.PlayerSuspiciousEvent += PlayerBehaviourSuspicious;
			BehaviouralMonitor.PlayerCheaterEvent += PlayerBehaviourCheater;
			BehaviouralMonitor.CheckFailedEvent += PlayerBehaviourCheckFailed;		
		}
		void UnhookMonitor()
		{
			BehaviouralMonitor.PlayerFineEvent -= PlayerBehaviourFine;
			BehaviouralMonitor.PlayerSuspiciousEvent -= PlayerBehaviourSuspicious;
			BehaviouralMonitor.PlayerCheaterEvent -= PlayerBehaviourCheater;
			BehaviouralMonitor.CheckFailedEvent -= PlayerBehaviourCheckFailed;		
		}
		void CheckPlayerBehaviour()
		{
			HookMonitor();
			BehaviouralMonitor.CheckPlayerBehaviour();
		}
		void PlayerBehaviourFine()
		{
			Debug.Log("PlayFabLogin - Player Behaviour is Fine!");
			UnhookMonitor();
			loginStatus.BEHAVIOUR = LOGIN_STAUS.PLAYER_BEHAVIOUR.FINE;
			playerBehaviourPassed = true;
			TryPassGate_LoginSuccessful();
		}
		void PlayerBehaviourSuspicious()
		{
			Debug.Log("PlayFabLogin - Player Behaviour is Suspicious!");
			UnhookMonitor();
			loginStatus.BEHAVIOUR = LOGIN_STAUS.PLAYER_BEHAVIOUR.SUSPICIOUS;
			playerBehaviourPassed = true;
			TryPassGate_LoginSuccessful();
		}
		void PlayerBehaviourCheater()
		{
			Debug.Log("PlayFabLogin - Player Behaviour is Cheater!");
			UnhookMonitor();
			loginStatus.BEHAVIOUR = LOGIN_STAUS.PLAYER_BEHAVIOUR.CHEATER;
			playerBehaviourPassed = true;
			TryPassGate_LoginSuccessful();
		}
		/// <summary>
		/// This path does not set playerBehaviourPassed, so the success gate stays closed and only
		/// the failure event is raised.
		/// </summary>
		void PlayerBehaviourCheckFailed(string error)
		{
			Debug.Log("PlayFabLogin - Player behaviour check failed. Error: " + error);
				
			UnhookMonitor();
		
			if(OnLoginFailEvent != null)
				OnLoginFailEvent("PlayFabLogin - Player behaviour check failed. Error: " + error);
		}	
		
		
		
		
		/// <summary>
		/// Collects the keys from every title participant into one request, and the whole result
		/// goes to each of them.
		/// </summary>
		void LoadTitleData()
		{
			GetTitleDataRequest request = new GetTitleDataRequest();
			
			request.Keys = new List<string>();
			
			foreach(IPlayFabLoginParticipantTitle participant in loginParticipantsTitle)
			{
				request.Keys.AddRange(participant.GetTitleDataKeys());
			}
			
			PlayFabClientAPI.GetTitleData(request, TitleDataReceived, TitleDataFailed);
		}
		void TitleDataReceived(GetTitleDataResult result)
		{
			foreach(IPlayFabLoginParticipantTitle participant in loginParticipantsTitle)
				participant.TitleDataReceived(result);
		}
		void TitleDataFailed(PlayFabError error)
		{
			Debug.Log("PlayFabLogin - TitleDataFailed - Error: " + error.Error.ToString() + ", message: " + error.ErrorMessage + ", code: " + error.HttpCode);
				
			if(OnLoginFailEvent != null)
				OnLoginFailEvent("PlayFabLogin - TitleDataFailed - Error: " + error.Error.ToString() + ", message: " + error.ErrorMessage + ", code: " + error.HttpCode);
		}	
		
		
		
		
		void LoadUserData()
		{
			GetUserDataRequest request = new GetUserDataRequest();

			PlayFabClientAPI.GetUserData(request, UserDataReceived, UserDataFailed);			
		}
		void UserDataReceived(GetUserDataResult result)
		{
			foreach(IPlayFabLoginParticipantUser participant in loginParticipantsUser)
				participant.UserDataReceived(result);
		}
		void UserDataFailed(PlayFabError error)
		{
			Debug.Log("PlayFabLogin - UserDataFailed - Error: " + error.Error.ToString() + ", message: " + error.ErrorMessage + ", code: " + error.HttpCode);
			if(OnLoginFailEvent != null)
				OnLoginFailEvent("PlayFabLogin - UserDataFailed - Error: " + error.Error.ToString() + ", message: " + error.ErrorMessage + ", code: " + error.HttpCode);
		}			
		
		
		
		
		void LoadInventory()
		{
			GetUserInventoryRequest request = new GetUserInventoryRequest();
			
			PlayFabClientAPI.GetUserInventory(request, GetUserInventorySuccess, GetUserInventoryFail);		
		}
		void GetUserInventorySuccess(GetUserInventoryResult result)
		{
			foreach(IPlayFabLoginParticipantInventory participant in loginParticipantsInventory)
				participant.InventoryReceived(result);
		}
		void GetUserInventoryFail(PlayFabError error)
		{
			Debug.Log("PlayerBehaviourMonitor - GetUserInventoryFail - Error: " + error.Error.ToString() + " ErrorMessage: " + error.ErrorMessage + ", code: " + error.HttpCode);
			if(OnLoginFailEvent != null)
				OnLoginFailEvent("PlayerBehaviourMonitor - GetUserInventoryFail - Error: " + error.Error.ToString() + " ErrorMessage: " + error.ErrorMessage + ", code: " + error.HttpCode);
		}

		
		
		
		void LoadServerTime()
		{
			Lantelin.ServerTime.GetServerTime(OnServerTime);
		}
		/// <summary>
		/// A null time counts as a login failure and nothing is sent to the participants.
		/// </summary>
		void OnServerTime(DateTime? serverTime)
		{
			if(serverTime != null)
			{
				TriggerProgress(0.95f);
				
				foreach(IPlayFabLoginParticipantServerTime participant in loginParticipantsServerTime)
					participant.ServerTimeReceived((DateTime)serverTime);
			}
			else
			{
				Debug.Log("PlayFabLogin - OnServerTime - Can not acquire ServerTime");
				
				if(OnLoginFailEvent != null)
					OnLoginFailEvent("PlayFabLogin - OnServerTime - Can not acquire ServerTime");
			}
		}		
		
		
		
		
		
		
		
		
		
		
		
		
		void VersionPassed()
		{
			loginStatus.VERSION_OK = true;
			versionCheckPassed = true;
			TryPassGate_LoginSuccessful();
		}
		/// <summary>
		/// A failed check still counts as finished. The gate opens, and loginStatus.VERSION_OK
		/// tells listeners the version is outdated.
		/// </summary>
		void VersionFailed()
		{
			Debug.Log("PlayFabLogin - Old version detected!");
			loginStatus.VERSION_OK = false;
			versionCheckPassed = true;
			TryPassGate_LoginSuccessful();
		}
		
		
		void MultipleLoginPassed()
		{
			loginStatus.MULTIPLE_LOGIN_DETECTION_OK = true;
			multipleLoginPassed = true;
			TryPassGate_LoginSuccessful();
		}
		void MultipleLoginDetected()
		{
			Debug.Log("PlayFabLogin - Multiple logins detected!");
			loginStatus.MULTIPLE_LOGIN_DETECTION_OK = false;
			multipleLoginPassed = true;
			TryPassGate_LoginSuccessful();
		}	
		
		
		
		/// <summary>
		/// Both branches mark the check finished, and the outcome is carried in
		/// loginStatus.SOFT_BANNED.
		/// </summary>
		void SoftBanned(bool softBanned)
		{
			if(softBanned)
			{
				Debug.Log("PlayFabLogin - SoftBanned!");
				loginStatus.SOFT_BANNED = true;
				softBanPassed = true;
				TryPassGate_LoginSuccessful();
			}
			else
			{
				loginStatus.SOFT_BANNED = false;
				softBanPassed = true;
				TryPassGate_LoginSuccessful();
			}
		}
		
		/// <summary>
		/// A struct, so OnLoginSuccessEvent subscribers receive a copy of the status.
		/// </summary>
		LOGIN_STAUS loginStatus;
		
			
		bool multipleLoginPassed = false;
		bool versionCheckPassed = false;
		bool playerBehaviourPassed = false;
		bool softBanPassed = false;
		
		/// <summary>
		/// Each check handler calls this method, and it does nothing until all four flags are set.
		/// Validation starts only when no multiple login was detected, while the success event is
		/// raised in either case.
		/// </summary>
		void TryPassGate_LoginSuccessful()
		{
			Debug.Log("PlayFabLogin - TryPassGate() - multipleLoginPassed: " + multipleLoginPassed + ", versionCheckPassed: " + versionCheckPassed + ", playerBehaviourPassed: " + playerBehaviourPassed + ", softBanPassed: " + softBanPassed);
			if(multipleLoginPassed && versionCheckPassed && playerBehaviourPassed && softBanPassed)
			{
				TriggerProgress(1f);

				if(loginStatus.MULTIPLE_LOGIN_DETECTION_OK)
				{
					multipleLoginDetection.MarkPlayerAsLoggedIn(false);
					ValidateLogin();
				}

				if(OnLoginSuccessEvent != null)
					OnLoginSuccessEvent(loginStatus);
			}
		}

		public float loginValidationDelay = 5f;

		bool loginValidated = false;
		bool loginValid = false;

		/// <summary>
		/// Clearing loginValidated makes CallAfterLoginValidated queue callers until the delayed
		/// check reports. The delay is loginValidationDelay seconds, 5 by default.
		/// </summary>
		void ValidateLogin()
		{
			loginValidated = false;
			loginValid = false;

			Debug.Log("Lantelin.Login - ValidateLogin() - Starting login validation");

			Invoke("ValidateLoginDelayed", loginValidationDelay);
		}

		void ValidateLoginDelayed()
		{
			Debug.Log("Lantelin.Login - ValidateLoginCoroutine() - Wait is over. Let's validate login now.");
			multipleLoginDetection.ValidateLogin(LoginValidated);
		}

		/// <summary>
		/// Queued callbacks run once with the result and are then removed. Later callers get the
		/// stored result right away.
		/// </summary>
		void LoginValidated(bool isLoginValid)
		{
			loginValid = isLoginValid;
			loginValidated = true;
			Debug.Log("Lantelin.Login - LoginValidated() - Login validated. LoginValid:" + loginValid);

			foreach(System.Action<bool> action in validatedLoginActions)
				action(loginValid);
			validatedLoginActions.Clear();
		}

		List<System.Action<bool>> validatedLoginActions = new List<System.Action<bool>>();
		public void CallAfterLoginValidated(System.Action<bool> OnLoginValidatedAction)
		{
			if(loginValidated == true)
			{
				Debug.Log("Lantelin.Login - CallAfterLoginValidated() - Login already validated. LoginValid:" + loginValid);
				OnLoginValidatedAction(loginValid);
			}
			else
			{
				Debug.Log("Lantelin.Login - CallAfterLoginValidated() - Validation in progress. Results coming in a moment.");
				validatedLoginActions.Add(OnLoginValidatedAction);
			}
		}

		void Update()
		{
			// In Unity the Android back button is reported as Escape, so it also quits the app.
			if(Input.GetKey(KeyCode.Escape) == true)
			{
				Debug.Log("Lantelin.Login - Update - Key 'Escape' detected. Quitting app");
				Application.Quit();
			}
		}

		bool initialOnAppPause = true;
		void OnApplicationPause(bool pauseStatus)
		{
			if(pauseStatus == true)
			{
				Debug.Log("Lantelin.Login - OnApplicationPause - Application paused");
			}
			else
			{
				// The first unpause is taken as app startup and skipped. Only later resumes
				// re-validate.
				if(initialOnAppPause == true)
				{
					Debug.Log("Lantelin.Login - OnApplicationPause - Application just started. 'initialOnAppPause' set as false now");
					initialOnAppPause = false;
				}
				else
				{
					Debug.Log("Lantelin.Login - OnApplicationPause - Application resumed. Re-validating login");
					// ValidateLogin runs first so that loginValidated is false, which makes
					// LoginRevalidated wait for the new result.
					ValidateLogin();
					CallAfterLoginValidated(LoginRevalidated);
				}
			}
		}

		void LoginRevalidated(bool isLoginValid)
		{
			if(isLoginValid == true)
			{
				Debug.Log("Lantelin.Login - LoginRevalidated - Login is valid");
			}
			else
			{
				Debug.Log("Lantelin.Login - LoginRevalidated - Login is NOT valid. Quitting app.");
				Application.Quit();
			}
		}

		void OnApplicationQuit()
		{
			// Logout is marked only when the latest validation result was valid.
			if(loginValid == true)
			{
				Debug.Log("Lantelin.Login - OnApplicationQuit - Login is valid - Logging player out");
				multipleLoginDetection.MarkPlayerAsLoggedOut();
			}
			else
			{
				Debug.Log("Lantelin.Login - OnApplicationQuit - Login is not valid");
			}
		}
	}
	

	public struct LOGIN_STAUS
	{
		public bool VERSION_OK {get;set;}
		
		public bool MULTIPLE_LOGIN_DETECTION_OK {get;set;}

		public PLAYER_BEHAVIOUR BEHAVIOUR {get;set;}
		public enum PLAYER_BEHAVIOUR{FINE, SUSPICIOUS, CHEATER};
		
		public bool SOFT_BANNED {get;set;}


	}
}
