/*
 * Ties Chartboost interstitial ads to Unity's lifecycle. The SDK is initialised on enable and on
 * start, an interstitial is cached at start, pause state is forwarded, and destroy runs on
 * disable. The static CacheAd and ShowAd methods let other code request ads without holding this
 * component.
 */
using ChartboostSDK;
using UnityEngine;

public class ChartboostAdManager : MonoBehaviour 
{
	

    private void Start()
    {
        CBExternal.init();
        CBExternal.cacheInterstitial(CBLocation.Default);
    }

    private void OnEnable()
    {
        CBExternal.init();
    }

    public static void CacheAd()
    {
        CBExternal.cacheInterstitial(CBLocation.Default);
    }
    public static void ShowAd()
    {
        // Ads show only when the tutorial is done, no purchase has been made and the level is
        // above 10, so a level 10 player sees none.
        if(PlayerManager.instance.IsTutorialDone && !PlayerManager.instance.AlreadyMadePurchase && PlayerManager.instance.Level > 10)
        {
            Debug.Log("Showing Ad");
            CBExternal.showInterstitial(CBLocation.Default);
        }
    }
    private void OnApplicationPause(bool paused)
    {
        CBExternal.pause(paused);
    }

    private void OnDisable()
    {
        CBExternal.destroy();
    }
    public void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape returns early when the SDK reports it handled the back press, and otherwise
            // quits the application.
            if (CBExternal.onBackPressed())
            {
                return;
            }
            else
            {
                // User did not navigate through a Chartboost view so perform your own back logic here.
                Application.Quit();
            }
        }
    }
}
