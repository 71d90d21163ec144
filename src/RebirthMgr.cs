/*
 * Runs the rebirth popup. While visible it shows, each frame, the stage total and a 1% bonus.
 * Click_Rebirth closes the popup and sends that total plus 1% to NetworkMgr.Rebirth. Click_AD
 * closes it and passes ADRebirth as the ad callback, which sends the total plus 10%.
 */
using UnityEngine;

public class RebirthMgr : NormalPopup<RebirthMgr>
{
	// 오브젝트
	public UILabel[] _Label;
	
	// Open
	public void Show()
	{
		// Popup
		Open();
		
		// Screen
		SetScreen();
	}
	
	// Screen
	public void SetScreen()
	{
		// 텍스트
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 2);
		_Label[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], 1);
		_Label[3].text = string.Format("{0}\n{1}", SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 129), "(+10%)");
		_Label[4].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[4], 238);
	}
	
	// Update
	void Update()
	{
		// Text
		if(_Visible[0].activeSelf == true)
		{
			// Stage is the episode plus the player level. The displayed bonus truncates
			// Stage*0.01, so 250 gives 2.
			int Stage = SingleTon<PlayerMgr>.Instance.GetEpisode(true) + SingleTon<PlayerMgr>.Instance.GetLV();
			_Label[1].text = string.Format(SingleTon<TableMgr>.Instance.GetLanguage(_Label[1], 370), Stage, (int)(Stage * 0.01f));
		}
	}
	
	// Close
	public void Click_Close()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		
		// Popup
		Close();
	}
	
	// 광고획득
	public void Click_AD()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 팝업 닫기
		Close();
		
		// 광고
		SingleTon<ADColonyMgr>.Instance.ShowAD(ADRebirth);
	}

	// 적용
	void ADRebirth()
	{
		int Stage = SingleTon<PlayerMgr>.Instance.GetEpisode(true) + SingleTon<PlayerMgr>.Instance.GetLV();
		// Adds a 10% bonus, truncated, so a Stage of 250 sends 275.
		SingleTon<NetworkMgr>.Instance.Rebirth(Stage + (int)(Stage * 0.1f));
	}
	
	// 즉시획득
	public void Click_Rebirth()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 팝업 닫기
		Close();
		
		// 획득
		int Stage = SingleTon<PlayerMgr>.Instance.GetEpisode(true) + SingleTon<PlayerMgr>.Instance.GetLV();
		// Adds a 1% bonus, matching the Update label, so 250 sends 252. Any Stage below 100 gets a
		// bonus of 0.
		SingleTon<NetworkMgr>.Instance.Rebirth(Stage + (int)(Stage * 0.01f));
	}
}
