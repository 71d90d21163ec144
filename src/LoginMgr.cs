using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;

/// <summary>
/// First login popup: Google, Facebook or guest. The chosen type and id are saved, then the game logs
/// in.
/// </summary>
public class LoginMgr : NormalPopup<LoginMgr>
{
	// 변수
	List<string> _Permissions = new List<string>();

	// Open
	public void Show()
	{
		Open();
	}

	// 게스트 로그인
	public void Click_Guest()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		Login("Guest", SystemInfo.deviceUniqueIdentifier);
	}

	// 구글 로그인
	public void Click_Google()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		SingleTon<WaitingMgr>.Instance.Show();
		Social.localUser.Authenticate(GPGS_AuthBack);
	}
	void GPGS_AuthBack(bool _Result)
	{
		SingleTon<WaitingMgr>.Instance.Close();
		if(_Result)
		{
			Login("Google", Social.localUser.id);
		}
	}

	// 페이스북 로그인
	public void Click_Facebook()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		SingleTon<WaitingMgr>.Instance.Show();

		// 권한
		_Permissions.Clear();
		_Permissions.Add("email");
		_Permissions.Add("public_profile");
		_Permissions.Add("user_friends");
		Facebook.Unity.FB.LogInWithReadPermissions(_Permissions, Facebook_AuthBack);
	}
	void Facebook_AuthBack(Facebook.Unity.IResult _Result)
	{
		SingleTon<WaitingMgr>.Instance.Close();
		if(Facebook.Unity.FB.IsLoggedIn)
		{
			Login("Facebook", Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
		}
	}

	// 타입&아이디 저장 후 로그인
	void Login(string _Type, string _ID)
	{
		SingleTon<PrefsMgr>.Instance.SetLoginType(_Type);
		SingleTon<PrefsMgr>.Instance.SetLoginID(_ID);

		Close();

		SingleTon<NetworkMgr>.Instance.Login();
	}
}
