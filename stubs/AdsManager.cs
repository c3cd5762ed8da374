// Stand-in for the ad and in-app store service: it prints which ad it would show. The store
// answers unpaid; only a test's own call may set payForTests, and then a purchase succeeds.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public event Action<string> OnPurchaseSucceedCallBack;
    public bool payForTests;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void BuyProduct(string sku)
    {
        if (!payForTests)
        {
            print("AdsManager: " + sku + " not paid");
            return;
        }
        print("AdsManager: " + sku + " paid");
        if (OnPurchaseSucceedCallBack != null) OnPurchaseSucceedCallBack(sku);
    }

    public void Show_AdmobBanner() { Show("banner"); }
    public void Hide_Admob_Banner() { print("AdsManager: banner hidden"); }
    public void OnLoadingScreen() { Show("loading screen ad"); }
    public void OnExitScreen() { Show("exit screen ad"); }
    public void OnGamePause() { Show("pause ad"); }
    public void OnGameFailed() { Show("level failed ad"); }
    public void OnGameCompleted() { Show("level complete ad"); }
    public void OnReplayButton() { Show("replay ad"); }
    public void OnHomeButton() { Show("home ad"); }

    void Show(string ad)
    {
        print("AdsManager: would show " + ad);
    }
}
