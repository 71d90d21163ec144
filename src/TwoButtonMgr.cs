/*
 * Shows a two-button popup whose title, body and button labels come from language ids, and stores
 * one callback per button. Each click plays a sound, closes the popup, then runs its callback if
 * one is set: Click_Close runs the first and Click_Accept the second.
 */
using UnityEngine;

public class TwoButtonMgr : NormalPopup<TwoButtonMgr>
{
	public UILabel[] _Label;

	private System.Action[] _OnFinished = new System.Action[2];

	public void Show(System.Action _OnFinished1, System.Action _OnFinished2, int _Title, int _Info, int _Button1, int _Button2)
	{
		_OnFinished[0] = _OnFinished1;
		_OnFinished[1] = _OnFinished2;

		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], _Title);
		_Label[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[1], _Info);
		_Label[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], _Button1);
		_Label[3].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], _Button2);

		Open();
	}
	
	// 닫기 버튼 클릭 이벤트
	public void Click_Close()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		// Close runs before the callback, so a callback that calls Show again is not undone by the
		// Close.
		Close();
		
		if(_OnFinished[0] != null)
			_OnFinished[0]();
	}
	
	// 수락 버튼 클릭 이벤트
	public void Click_Accept()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		Close();
		
		if(_OnFinished[1] != null)
			_OnFinished[1]();
	}
}
