/*
 * Drives the main menu: on start it shows and caches Chartboost interstitial and rewarded-video
 * ads, quits on Escape, reveals the level select on Play, and opens the more-apps page or the
 * store listing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ChartboostSDK;
public class MenuScript : MonoBehaviour {

    public GameObject loading, Levels, UiRoot;
    void Start()
    {
        
        Chartboost.showInterstitial(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.Default);

        Chartboost.cacheRewardedVideo(CBLocation.Default);
        Chartboost.showRewardedVideo(CBLocation.Default);
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    public void Play()
    {
        fade.fadeoutMenu = true;
        Levels.SetActive(true);
        // Started by name, so renaming wait breaks this call; UiRoot stays active one second
        // before hiding.
        StartCoroutine("wait");
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);

        UiRoot.SetActive(false);
    }
    public void More()
    {
        Chartboost.cacheMoreApps(CBLocation.Default);
        Chartboost.showMoreApps(CBLocation.Default);
    }
    public void Rate()
    {
        Application.OpenURL("market://details?id=com.example.rescueflight");
    }
}
