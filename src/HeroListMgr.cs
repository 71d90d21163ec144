/*
 * Hero list popup opened for one formation slot. Show stores the slot before building the list, so
 * each HeroListItem.Click_Change reads the right slot through GetSelectedSlot; the list holds one
 * row per hero in the table.
 */
using UnityEngine;

public class HeroListMgr : ScrollPopup<HeroListMgr>
{
	public UILabel [] _Label;

	#region ▶ Normal
	int _SelectedSlot = 0;
	#endregion

	//====================================================================

	public void Show(int _Slot)
	{
		_SelectedSlot = _Slot;
		Open();
		SetScreen();
	}

	void SetScreen()
	{
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 293);
		_DynamicScroll[0].SetCnt(SingleTon<TableMgr>.Instance.GetHeroCnt());
		_DynamicScroll[0].SetList();
		_DynamicScroll[0].PositionReset();
	}

	/// <summary>
	/// 닫기 누르기
	/// </summary>
	public void Click_Close()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		Close();
	}

	/// <summary>
	/// 선택된 슬롯 구하기
	/// </summary>
	public int GetSelectedSlot()
	{
		return(_SelectedSlot);
	}
}
