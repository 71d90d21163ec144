using UnityEngine;
using SimpleJSON;

/// <summary>
/// Settings read from Resources/Config (plain JSON): server, store page, receipt key and ad ids.
/// </summary>
public class ConfigMgr : SingleTon<ConfigMgr>
{
	JSONNode _Config;

	// 설정 로드
	public void LoadConfig()
	{
		_Config = JSON.Parse(Resources.Load("Config").ToString());
	}

	// 서버 주소 (끝이 /)
	public string GetUrl()
	{
		return _Config["Url"];
	}

	// 스토어 페이지
	public string GetStore()
	{
		return _Config["Store"];
	}

	// 영수증 검증용 Public Key (Base64)
	public string GetPublicKey()
	{
		return _Config["PublicKey"];
	}

	// AdColony
	public string GetAppID()
	{
		return _Config["AppID"];
	}

	public string GetZoneString()
	{
		return _Config["Zone"];
	}

	public string GetCopylight()
	{
		return _Config["Copyright"];
	}
}
