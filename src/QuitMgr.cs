/*
 * Confirmation popup for quitting. Show fills four labels with fixed language-table IDs and opens
 * it, Click_Close only closes it, and Click_Accept closes it and then quits through SystemMgr.
 */
using UnityEngine;

public class QuitMgr : NormalPopup<QuitMgr>
{
	public UILabel[] _Label;


	public void Show()
	{
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 2);
		_Label[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[1], 3);
		_Label[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], 1);
		_Label[3].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 0);


		Open();
	}

	public void Click_Close()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		Close();
	}

	public void Click_Accept()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		Close();
		SingleTon<SystemMgr>.Instance.Quit();
	}
}
