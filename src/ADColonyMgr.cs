/*
 * Wraps the AdColony SDK so a caller gets a callback once an ad reward is granted. SetADColony
 * must run first to hook the SDK events and configure it. ShowAD stores the callback, shows the
 * waiting popup and requests an ad; the request events close that popup and then show either the
 * ad or an error popup.
 */
using UnityEngine;
using System;
using AdColony;



public class ADColonyMgr : SingleTon<ADColonyMgr>
{
  System.Action _OnFinished;



  public void SetADColony()
  {
    if (!Application.isEditor)
    {
      Ads.OnRequestInterstitial       += OnRequestInterstitial;
      Ads.OnRequestInterstitialFailed += OnRequestInterstitialFailed;
      Ads.OnRewardGranted             += OnRewardGranted;

      var _Option = new AppOptions
      {
        AdOrientation = AdOrientationType.AdColonyOrientationAll
      };

      Ads.Configure(SingleTon<ConfigMgr>.Instance.GetAppID(), _Option, new string[] { SingleTon<ConfigMgr>.Instance.GetZoneString() });
    }
  }

  void OnRequestInterstitial(InterstitialAd _AD)
  {
    SingleTon<WaitingMgr>.Instance.Close();

    Ads.ShowAd(_AD);
  }

  void OnRequestInterstitialFailed()
  {
    SingleTon<WaitingMgr>.Instance.Close();
    SingleTon<OneButtonMgr>.Instance.Show(null, 2, 772, 579);
  }

  void OnRewardGranted(string _ZoneString, bool _Success, string _Name, int _Amount)
  {
    // Only a successful reward runs the callback stored by the latest ShowAD.
    if (_Success)
    {
      _OnFinished();
    }
  }



  public void ShowAD(System.Action _OnFinished)
  {
    this._OnFinished = _OnFinished;

    if (!Application.isEditor)
    {
      SingleTon<WaitingMgr>.Instance.Show();

      var _Option = new AdOptions
      {
        ShowPrePopup  = false,
        ShowPostPopup = false
      };

      Ads.RequestInterstitialAd(SingleTon<ConfigMgr>.Instance.GetZoneString(), _Option);
    }
    else
    {
      // In the editor the SDK is never configured, so the callback runs at once.
      _OnFinished();
    }
  }
}
