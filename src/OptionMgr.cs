using UnityEngine;
using System.Collections.Generic;

#if UNITY_ANDROID
using GooglePlayGames;
#endif

#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class OptionMgr : NormalPopup<OptionMgr>
{
	// 오브젝트
	public UILabel[] _Label;
	public UISlider[] _Slider;
	public UIInput _Input;
	public GameObject[] _Btn;
		
	// 변수
	List<string> _Permissions = new List<string>();
	
	// Open
	public void Show()
	{
		// Screen
		SetScreen();
		
		// Popup
		Open();		
	}

	// 화면 갱신
	void SetScreen()
	{
		// 텍스트
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 12);
		_Label[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[1], 13);
		_Label[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], 14);
		_Label[3].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 15);
		_Label[4].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[4], 16);
		_Label[5].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[5], 17);
		_Label[6].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[6], 22);
		_Label[7].text = SingleTon<PrefsMgr>.Instance.GetLoginID();
		_Label[8].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[8], 220);
		_Label[9].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[9], 362);
		_Label[10].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[10], 0);
		_Label[11].text = "로그아웃";
		
		// 슬라이더
		_Slider[0].value = SingleTon<PrefsMgr>.Instance.GetBGM();
		_Slider[1].value = SingleTon<PrefsMgr>.Instance.GetFX();
		_Slider[2].value = SingleTon<PrefsMgr>.Instance.GetZoom();

		// 로그인
		switch(SingleTon<PrefsMgr>.Instance.GetLoginType())
		{
			default:
			{
				// 버튼
				_Btn[0].SetActive(true);
				_Btn[1].SetActive(true);
				_Btn[2].SetActive(false);
				
				break;	
			}				
			case "Facebook":
			case "Google":
			{
				// 버튼
				_Btn[0].SetActive(false);
				_Btn[1].SetActive(false);
				_Btn[2].SetActive(true);
				
				break;
			}
		}
	}
	
	// 닫기
	public void Click_Close()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		
		// 닫기
		Close();
	}
	
	// 언어 변경
	public void Click_Language()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		
		// 언어
		int Language = (SingleTon<PrefsMgr>.Instance.GetLanguage() + 1) % SingleTon<SystemMgr>.Instance._LanguageList.Count;
		SingleTon<PrefsMgr>.Instance.SetLanguage(Language);
		
		// Set
		SetScreen();
		SingleTon<PublicUIMgr>.Instance.SetScreen();
		SingleTon<EpisodeUIMgr>.Instance.SetScreen();
	}

	// 슬라이더
	public void Slider_BGM()
	{
		SingleTon<PrefsMgr>.Instance.SetBGM(_Slider[0].value);
	}	
	public void Slider_FX()
	{
		SingleTon<PrefsMgr>.Instance.SetFX(_Slider[1].value);
	}
	public void Slider_Zoom()
	{
		SingleTon<PrefsMgr>.Instance.SetZoom(_Slider[2].value);
	}

	// 복사
	public void Click_Copy()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();
				
		// 복사
		UniClipboard.SetText(string.Format("{0},{1}", SingleTon<PrefsMgr>.Instance.GetLoginType(), SingleTon<PrefsMgr>.Instance.GetLoginID()));
	}

	// 계정 삭제
	public void Click_Out()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 팝업
		SingleTon<TwoButtonMgr>.Instance.Show(null, SingleTon<NetworkMgr>.Instance.Out, 2, 8, 1, 0);
	}

	// 쿠폰 확인
	public void Click_Coupon()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 확인
		if(_Input.value.Length > 0)
		{
			SingleTon<NetworkMgr>.Instance.CheckCoupon(_Input.value);
		}
	}

	// 로그아웃
	public void Click_Logout()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		
		// 로그아웃
		SingleTon<PrefsMgr>.Instance.SetLoginType("None");
		SingleTon<PrefsMgr>.Instance.SetLoginID("None");
		
		// 재시작
		SingleTon<SystemMgr>.Instance.Restart();
	}

	// 구글 로그인
	public void Click_Google()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 로그인
		if(!Application.isEditor)
		{
			SingleTon<WaitingMgr>.Instance.Show();
			Social.localUser.Authenticate(GPGS_AuthBack);
		}
		else
		{
			// 타입&아이디
			Close();
			SingleTon<PrefsMgr>.Instance.SetLoginType("Google");
			SingleTon<PrefsMgr>.Instance.SetLoginID(SingleTon<SystemMgr>.Instance._GoogleID);
			
			// 재시작
			SingleTon<SystemMgr>.Instance.Restart();
		}
	}
	void GPGS_AuthBack(bool _Result)
	{
		// 로그인
		SingleTon<WaitingMgr>.Instance.Close();
		if(_Result)
		{
			// 타입&아이디
			Close();
			SingleTon<PrefsMgr>.Instance.SetLoginType("Google");
			SingleTon<PrefsMgr>.Instance.SetLoginID(Social.localUser.id);

			// 재시작
			SingleTon<SystemMgr>.Instance.Restart();
		}
	}
	
	// 페이스북 로그인
	public void Click_Facebook()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 로그인
		if(!Application.isEditor)
		{
			SingleTon<WaitingMgr>.Instance.Show();
			
			#if UNITY_ANDROID || UNITY_IOS
			// 권한
			_Permissions.Clear();
			_Permissions.Add("email");
			_Permissions.Add("public_profile");
			_Permissions.Add("user_friends");
			Facebook.Unity.FB.LogInWithReadPermissions(_Permissions, Facebook_AuthBack);
			#endif
		}
		else
		{
			// 타입&아이디
			Close();
			SingleTon<PrefsMgr>.Instance.SetLoginType("Facebook");
			SingleTon<PrefsMgr>.Instance.SetLoginID(SingleTon<SystemMgr>.Instance._FacebookID);
			
			// 재시작
			SingleTon<SystemMgr>.Instance.Restart();
		}
	}
	#if UNITY_ANDROID || UNITY_IOS
	void Facebook_AuthBack(Facebook.Unity.IResult _Result)
	{
		// 로그인
		SingleTon<WaitingMgr>.Instance.Close();
		if(Facebook.Unity.FB.IsLoggedIn)
		{
			// 타입&아이디
			Close();
			SingleTon<PrefsMgr>.Instance.SetLoginType("Facebook");
			SingleTon<PrefsMgr>.Instance.SetLoginID(Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
		
			// 재시작
			SingleTon<SystemMgr>.Instance.Restart();
		}
	}
	#endif
}
