/*
 * Runs the player info popup. On open it fills the static labels and loads the stored name into
 * the input. Update rewrites the level label every frame. Submit passes a non-empty name to
 * PlayerMgr.
 */
using UnityEngine;

public class PlayerInfoMgr : NormalPopup<PlayerInfoMgr>
{
	// 오브젝트
	public UILabel[] _Label;
	/// <summary>
	/// SetScreen overwrites this with the stored name on each open, so edits that were never
	/// submitted are lost on reopen.
	/// </summary>
	public UIInput _Input;
	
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
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 219);
		// Label 1 is skipped here because Update rewrites it each frame with the current level.
		_Label[2].text = SingleTon<PlayerMgr>.Instance.GetRebirth().ToString();
		_Label[3].text = string.Format("(Max {0})", SingleTon<TableMgr>.Instance.GetEXPCnt());
		_Label[4].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[4], 240);
		_Label[5].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[5], 241);
		_Label[6].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[6], 242);
		_Label[7].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[7], 238);
		_Label[8].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[8], 243);
		_Label[9].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[9], 239);
		
		// Input
		_Input.value = SingleTon<PlayerMgr>.Instance.GetName();
	}
	
	// Update
	void Update()
	{
		// Text
		_Label[1].text = SingleTon<PlayerMgr>.Instance.GetLV().ToString();
	}
	
	// Close
	public void Click_Close()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// Popup
		Close();
	}

	// Submit
	public void Click_Submit()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 입력 확인
		if(_Input.value.Length > 0)
		{
			// 닉네임
			SingleTon<PlayerMgr>.Instance.SetName(_Input.value, true);
		}
	}
}
