/*
 * Achievement popup with three tabs whose selected index every AchieveItem reads through
 * GetSelected. Tab swaps the highlighted button sprite, stores the index and rebuilds the scroll
 * list with that tab's count, so the index is set before SetList builds the rows. Update also
 * rescans all tabs to show the new marker whenever anything is claimable.
 */
using UnityEngine;

public class AchieveMgr : ScrollPopup<AchieveMgr>
{
	public UILabel [] _Label;
	public UIButton [] _Button;
	public GameObject _New;

	#region ▶ Normal
	int _Selected = 0;
	#endregion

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
	public void SetScreen()
	{
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 208);
		_Label[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[1], 209);
		_Label[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], 210);
		_Label[3].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 211);
		// Every open starts on tab 0.
		Tab(0);
	}

	void Update()
	{
		// The scan runs only when GetCheckTime is true, not on every frame.
		if(SingleTon<PlayerMgr>.Instance.GetCheckTime())
		{
			bool _IsNew = false;
			// Uses the same target and level rules as AchieveItem.SetScreen, so the marker shows
			// exactly when some row's button would read "Button0"; one claimable row in any tab is
			// enough.
			for(int i=0; i<3; i++)
			{
				for(int j=0; j<SingleTon<TableMgr>.Instance.GetAchieveCnt(i); j++)
				{
					float _Value = (float)SingleTon<PlayerMgr>.Instance.GetAchieveValue(i, j);
					int _LV = SingleTon<PlayerMgr>.Instance.GetAchieveLV(i, j);
					int _Max = 0;
					int _MaxLV = 1;
					if(i != 2)
					{
						int _Type = SingleTon<PlayerMgr>.Instance.GetAchieveNum(i, j);
						_Max = SingleTon<TableMgr>.Instance.GetAchieveMax(i, j, _Type);
					}
					else
					{
						_MaxLV = SingleTon<TableMgr>.Instance.GetAchieveAccumulateMaxLV(j);
						if(_LV < _MaxLV)	_Max = SingleTon<TableMgr>.Instance.GetAchieveMax(i, j, _LV);
						else	_Max = SingleTon<TableMgr>.Instance.GetAchieveMax(i, j, _LV - 1);
					}
					if(_Value >= _Max && _LV < _MaxLV)	_IsNew = true;
				}
			}
			_New.SetActive(_IsNew);
		}
	}

	/// <summary>
	/// 벗어나기
	/// </summary>
	public void Click_Close()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		Close();
	}

	/// <summary>
	/// 탭0 누르기
	/// </summary>
	public void Click_Tab0()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		Tab(0);
	}

	/// <summary>
	/// 탭1 누르기
	/// </summary>
	public void Click_Tab1()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		Tab(1);
	}

	/// <summary>
	/// 탭2 누르기
	/// </summary>
	public void Click_Tab2()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		Tab(2);
	}

	/// <summary>
	/// 탭설정
	/// </summary>
	void Tab(int _Num)
	{
		// Resets the old tab's sprite first; when _Num equals _Selected the same button simply
		// ends up highlighted.
		_Button[_Selected].normalSprite = "ui_component_Menu_Box01";
		_Selected = _Num;
		_Button[_Selected].normalSprite = "Button0";
		_DynamicScroll[0].SetCnt(SingleTon<TableMgr>.Instance.GetAchieveCnt(_Selected));
		_DynamicScroll[0].SetList();
		_DynamicScroll[0].PositionReset();
	}

	/// <summary>
	/// 설정된 것 구하기
	/// </summary>
	public int GetSelected()
	{
		return(_Selected);
	}
}
