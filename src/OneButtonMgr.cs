/*
 * Shows a one-button message popup whose title, body and button text come from the language table
 * by ID, then runs an optional callback after the player closes it.
 */
using UnityEngine;

public class OneButtonMgr : NormalPopup<OneButtonMgr>
{
	public UILabel[] _Label;
	System.Action _OnFinished;

	public void Show(System.Action _OnFinished, int _Title, int _Info, int _Button = 0)
	{
		this._OnFinished = _OnFinished;
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], _Title);
		_Label[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[1], _Info);
		_Label[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], _Button);
		Open();
	}

	/// <summary>
	/// Takes the button ID before the title ID, and shows the body string as given, with no table
	/// lookup.
	/// </summary>
	public void Show(System.Action _OnFinished, int _Button, int _Title, string _Info)
	{
		this._OnFinished = _OnFinished;
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], _Title);
		_Label[1].text = _Info;
		_Label[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], _Button);
		Open();
	}

	public void Click_Close()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		Close();
		
		if(_OnFinished != null)
		{
			_OnFinished();
		}
	}
}
