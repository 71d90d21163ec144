/*
 * One mailbox row, _Num being the mail index in MailMgr. Update subtracts the current timestamp
 * from the mail's time each frame and shows the remaining time; once that goes negative it calls
 * MailMgr.ResetMail for the mail instead. Receiving is handed to MailMgr.Receive.
 */
using UnityEngine;

public class MailItem : DynamicScrollItem
{
	public UILabel [] _Label;
	public UITexture _Texture;

	#region ▶ Normal
	double _TimeStamp = 0;
	#endregion

	void Update()
	{
		_TimeStamp = SingleTon<MailMgr>.Instance.GetMailTime(_Num) - SingleTon<SystemMgr>.Instance.GetTimestamp();
		// At exactly zero the time still shows; the reset starts only below zero.
		if(_TimeStamp >= 0)	_Label[3].text = SingleTon<SystemMgr>.Instance.GetTime(_TimeStamp, 3);
		else	SingleTon<MailMgr>.Instance.ResetMail(_Num);
	}

	public override void SetScreen()
	{
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], SingleTon<MailMgr>.Instance.GetMailInfo(_Num));
		_Label[1].text = SingleTon<SystemMgr>.Instance.GetDoubleString(SingleTon<MailMgr>.Instance.GetMailValue(_Num));
		_Label[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], 206);
		_Label[4].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[4], 207);
		_Texture.mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Item", SingleTon<MailMgr>.Instance.GetMailType(_Num));
	}

	/// <summary>
	/// 받기 누르기
	/// </summary>
	public void Click_Receive()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		SingleTon<MailMgr>.Instance.Receive(_Num);
	}
}
