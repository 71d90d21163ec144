/*
 * Shows a mail popup whose mails live in five parallel lists that share one index per mail.
 * Opening clears the new-mail marker, empties the lists and the scroll, then asks NetworkMgr to
 * fetch mail. SetMail appends one entry per call, and SetScroll sizes the scroll to the list
 * count. Scroll rows read each field by index through the getters. Receive grants the mail's item,
 * then ResetMail asks the server to delete it, removes it from every list and rebuilds the scroll.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailMgr : ScrollPopup<MailMgr>
{
	// 오브젝트
	public UILabel[] _Label;
	public GameObject _New;

	// 변수
	List<int> _M_IDX = new List<int>();
	/// <summary>
	/// Index i in each of these lists belongs to the same mail, so every add, remove and clear must
	/// touch all five or the rows go out of step.
	/// </summary>
	List<int> _M_Info = new List<int>();
	List<double> _M_Time = new List<double>();
	List<int> _M_Type = new List<int>();
	List<int> _M_Value = new List<int>();
	
	// Open
	public void Show()
	{
		// Popup
		Open();

		// Screen
		SetScreen();
	}
	
	// Screen
	void SetScreen()
	{
		// New
		SingleTon<MailMgr>.Instance.SetNew(false);

		// 텍스트
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 204);

		// Reset
		ResetScroll();

		// 검색
		SingleTon<NetworkMgr>.Instance.SelectMail();
	}

	// Close
	public void Click_Close()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// Reset
		ResetScroll();

		// Popup
		Close();
	}

	// Set
	public void SetScroll()
	{
		// Scroll
		_DynamicScroll[0].SetCnt(_M_IDX.Count);

		// Set
		_DynamicScroll[0].SetList();
		_DynamicScroll[0].PositionReset();
	}
	/// <summary>
	/// Clears all five lists together and sets the scroll to zero rows. Unlike SetScroll, it leaves
	/// the scroll position as it is.
	/// </summary>
	public void ResetScroll()
	{
		// Reset
		_M_IDX.Clear();
		_M_Info.Clear();
		_M_Time.Clear();
		_M_Type.Clear();
		_M_Value.Clear();

		// Scroll
		_DynamicScroll[0].SetCnt(0);

		// Set
		_DynamicScroll[0].SetList();
	}

	// New
	public void SetNew(bool _OnOff)
	{
		// OnOff
		_New.SetActive(_OnOff);
	}

	// Mail
	public void SetMail(int _IDX, int _Info, double _Time, int _Type, int _Value)
	{
		// Set
		_M_IDX.Add(_IDX);
		_M_Info.Add(_Info);
		_M_Time.Add(_Time);
		_M_Type.Add(_Type);
		_M_Value.Add(_Value);
	}
	public int GetMailInfo(int _Num)
	{
		// Get
		return _M_Info[_Num];
	}
	public double GetMailTime(int _Num)
	{
		// Get
		return _M_Time[_Num];
	}
	public int GetMailType(int _Num)
	{
		// Get
		return _M_Type[_Num];
	}
	public int GetMailValue(int _Num)
	{
		// Get
		return _M_Value[_Num];
	}
	/// <summary>
	/// The server id is read before the RemoveAt calls shift the lists. After removal, later mails
	/// move down by one index, and SetScroll then rebuilds the rows so they match.
	/// </summary>
	public void ResetMail(int _Num)
	{
		// 삭제
		SingleTon<NetworkMgr>.Instance.DeleteMail(_M_IDX[_Num]);
	
		// Reset
		_M_IDX.RemoveAt(_Num);
		_M_Info.RemoveAt(_Num);
		_M_Time.RemoveAt(_Num);
		_M_Type.RemoveAt(_Num);
		_M_Value.RemoveAt(_Num);

		// Set
		SetScroll();
	}
	/// <summary>
	/// The mail's type and value must be read before ResetMail removes the entry. Reversing the
	/// order would grant the next mail's data or read past the end of the list.
	/// </summary>
	public void Receive(int _Num)
	{
		// Add
		SingleTon<PlayerMgr>.Instance.SetItem(_M_Type[_Num], _M_Value[_Num], true);
	
		// Reset
		ResetMail(_Num);

		// Popup
		SingleTon<OneButtonMgr>.Instance.Show(null, 2, 137, 0);
	}
}
