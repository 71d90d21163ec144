using UnityEngine;
using GooglePlayGames;



public class ReadyMgr : SingleTon<ReadyMgr>
{
  public UILabel    _Copyright;



  void Start()
  {
    SingleTon<ConfigMgr>.Instance.LoadConfig();
    _Copyright.text = SingleTon<ConfigMgr>.Instance.GetCopylight();

    SingleTon<ADColonyMgr>.Instance.SetADColony();

    PlayGamesPlatform.Activate();
    Facebook.Unity.FB.Init();

    SingleTon<SystemMgr>.Instance.SetSystem();
    SingleTon<SystemMgr>.Instance.SetTimeScale(1f);
    SingleTon<SystemMgr>.Instance.MoveScene("Title", false);
  }
}
