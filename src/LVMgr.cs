/*
 * Small popup showing a title from language entry 225 and the player's current level; Show opens
 * it and fills both labels, and Click_Close plays the click sound and closes it.
 */
using UnityEngine;

public class LVMgr : NormalPopup<LVMgr>
{
	public UILabel [] _Label;

	//====================================================================

	/// <summary>
	/// 보여주기
	/// </summary>
	public void Show()
	{
		Open();
		SetScreen();
	}

	/// <summary>
	/// 화면설정
	/// </summary>
	void SetScreen()
	{
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 225);
		_Label[1].text = string.Format("Lv {0}", SingleTon<PlayerMgr>.Instance.GetLV());
	}

	/// <summary>
	/// 닫기 누르기
	/// </summary>
	public void Click_Close()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		Close();
	}
}
