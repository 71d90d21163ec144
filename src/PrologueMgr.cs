/*
 * Shows a prologue popup with two labels taken from language entries 23 and 24. Closing it plays a
 * sound, calls SetPrologue(1, true), hides the popup, and opens the gacha with AddList(3, 0)
 * through AddList(3, 2).
 */
using UnityEngine;

public class PrologueMgr : NormalPopup<PrologueMgr>
{
	public UILabel[] _Label;

	// 표시
	public void Show()
	{
		// Labels are filled before Open, so the popup appears already filled in.
		SetScreen();

		Open();
	}

	// 화면 설정
	private void SetScreen()
	{
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 23);
		_Label[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[1], 24);
	}
	
	// 닫기 버튼 클릭 이벤트
	public void Click_Close()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		SingleTon<PlayerMgr>.Instance.SetPrologue(1, true);

		Close();

		SingleTon<GachaMgr>.Instance.ResetList();
		SingleTon<GachaMgr>.Instance.AddList(3, 0);
		SingleTon<GachaMgr>.Instance.AddList(3, 1);
		SingleTon<GachaMgr>.Instance.AddList(3, 2);
		SingleTon<GachaMgr>.Instance.Show();
	}
}
