/*
 * Keeps the login, language, volume, zoom and position settings in fields, loaded from
 * PlayerPrefs. Every setter writes its value straight back to PlayerPrefs, and the volume setters
 * also apply it to every BGM or FX audio source in SystemMgr. LoadPrefs goes through these
 * setters, so loading also stores any defaults it used. When _Reset is set, all stored prefs are
 * deleted on Start.
 */
using UnityEngine;

public class PrefsMgr : SingleTon<PrefsMgr> 
{
	public bool _Reset;

	string _LoginType;
	string _LoginID;
	int _Language;
	float _BGMVolumn;
	float _FXVolumn;
	float _Zoom;
	int _PositionX;
	int _PositionY;

	void Start()
	{
		if(_Reset == true)
		{
			PlayerPrefs.DeleteAll();
		}
	}

	public void LoadPrefs()
	{
		SetLoginType( PlayerPrefs.GetString("LoginType", "None") );

		SetLoginID( PlayerPrefs.GetString("LoginID", "None") );

		// A stored language index is used only if it falls inside SystemMgr's language list;
		// otherwise the device language is looked up in that list.
		if(PlayerPrefs.HasKey("Language") == true && PlayerPrefs.GetInt("Language") >= 0 && PlayerPrefs.GetInt("Language") < SingleTon<SystemMgr>.Instance._LanguageList.Count)
		{
			SetLanguage( PlayerPrefs.GetInt("Language") );
		}
		else
		{
			// An unsupported device language falls back to the first language of the list.
			int _Num = SingleTon<SystemMgr>.Instance._LanguageList.FindIndex(delegate(SystemLanguage _Language){
				return _Language == Application.systemLanguage;
			});
			SetLanguage(_Num < 0 ? 0 : _Num);
		}

		// Volumes and zoom default to 0.5 and positions to 1 when no value is stored.
		SetBGM( PlayerPrefs.GetFloat("BGM", 0.5f) );

		SetFX( PlayerPrefs.GetFloat("FX", 0.5f) );

		SetZoom( PlayerPrefs.GetFloat("Zoom", 0.5f) );

		SetPositionX( PlayerPrefs.GetInt("PositionX",1) );

		SetPositionY( PlayerPrefs.GetInt("PositionY",1) );
		
	}

	public void SetLoginType(string _Type)
	{
		_LoginType = _Type;
		PlayerPrefs.SetString("LoginType", _LoginType);
	}

	public string GetLoginType()
	{
		return _LoginType;
	}

	public void SetLoginID(string _ID)
	{
		_LoginID = _ID;
		PlayerPrefs.SetString("LoginID", _LoginID);
	}

	public string GetLoginID()
	{
		return _LoginID;
	}

	public void SetLanguage(int _Num)
	{
		_Language = _Num;
		PlayerPrefs.SetInt("Language", _Num);
	}
	
	public int GetLanguage()
	{
		return _Language;
	}

	public void SetBGM(float _Volumn)
	{
		_BGMVolumn = _Volumn;

		for(int i = 0;i < SingleTon<SystemMgr>.Instance._BGM.Length;i++)
		{
			SingleTon<SystemMgr>.Instance._BGM[i].volume = _Volumn;
		}

		PlayerPrefs.SetFloat("BGM", _Volumn);
	}

	public float GetBGM()
	{
		return _BGMVolumn;
	}

	public void SetFX(float _Volumn)
	{
		_FXVolumn = _Volumn;

		for(int i = 0;i < SingleTon<SystemMgr>.Instance._FX.Length;i++)
		{
			SingleTon<SystemMgr>.Instance._FX[i].volume = _Volumn;
		}

		PlayerPrefs.SetFloat("FX", _Volumn);
	}

	public float GetFX()
	{
		return _FXVolumn;
	}

	public void SetZoom(float _Data)
	{
		_Zoom = _Data;
		PlayerPrefs.SetFloat("Zoom", _Zoom);
	}

	public float GetZoom()
	{
		return _Zoom;
	}

	public void SetPositionX(int _X)
	{
		_PositionX = _X;
		PlayerPrefs.SetInt("PositionX", _PositionX);
	}

	public int GetPositionX()
	{
		return _PositionX;
	}

	public void SetPositionY(int _Y)
	{
		_PositionY = _Y;
		PlayerPrefs.SetInt("PositionY", _PositionY);
	}

	public int GetPositionY()
	{
		return _PositionY;
	}

}
