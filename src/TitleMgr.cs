using UnityEngine;

public class TitleMgr : SingleTon<TitleMgr>
{
	public UILabel _Copyright;

	// 시작
	private void Start()
	{
		// Prefs and tables must be loaded before SetUnityIAP, which reads store SKUs from
		// TableMgr, and before LoginCheck, which reads the login type.
		SingleTon<LoadingMgr>.Instance.Close();

		_Copyright.text = SingleTon<ConfigMgr>.Instance.GetCopylight();
		
		// 로컬 데이터 로드
		SingleTon<PrefsMgr>.Instance.LoadPrefs();
		SingleTon<TableMgr>.Instance.LoadTable();
		SingleTon<PlayerMgr>.Instance.SetLength();

		SingleTon<UnityIAPMgr>.Instance.SetUnityIAP();

		SingleTon<NetworkMgr>.Instance.StartPost();
		SingleTon<NetworkMgr>.Instance.Time();

		LoginCheck();
	}

	// 로그인 해야하는 구간인지 체크
	public void LoginCheck()
	{
		// "None" means no saved login, so the login popup is shown; any other type logs in
		// directly.
		switch(SingleTon<PrefsMgr>.Instance.GetLoginType())
		{
		case "None":
			SingleTon<LoginMgr>.Instance.Show();
			break;
		default:
			SingleTon<NetworkMgr>.Instance.Login();
			break;
		}
	}

	// 프롤로그 해야하는 구간인지 체크
	public void PrologueCheck()
	{
		// A prologue value of 0 means it has not been seen yet.
		if(SingleTon<PlayerMgr>.Instance.GetPrologue() == 0)
		{
			SingleTon<PrologueMgr>.Instance.Show();
		}
		else
		{
			Login();
		}
	}

	// 로그인 완료 처리
	public void Login()
	{
		SingleTon<PlayerMgr>.Instance.SetCoolTime();

		SingleTon<SystemMgr>.Instance.MoveScene("Episode", false);
	}
}
