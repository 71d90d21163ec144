/*
 * Runs a ranking popup that holds one ranking type's rows in four parallel lists. Tab highlights
 * the chosen button, empties the lists and the scroll, then asks NetworkMgr for that type.
 * SetRanking appends one row per call, SetScroll sizes the scroll to the count, and SetMyRank
 * shows the player's own rank. Rows read their entries by index through the getters.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingMgr : ScrollPopup<RankingMgr>
{
	// 오브젝트
	public UILabel[] _Label;
	public UIButton[] _Button;

	// 변수
	int _Selected;
	/// <summary>
	/// These four lists share indices, and each add and clear touches all four together.
	/// </summary>
	List<int> _R_Rank = new List<int>();
	List<int> _P_LV = new List<int>();
	List<string> _P_Name = new List<string>();
	List<int> _R_Value = new List<int>();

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
		_Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 215);
		_Label[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], 216);

		// 스테이지
		Tab(0);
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

	// 탭
	public void Click_Tab0()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 선택
		Tab(0);
	}
	/// <summary>
	/// The old button is un-highlighted before _Selected changes. The lists are cleared before the
	/// request, so rows from an earlier type are not left behind.
	/// </summary>
	void Tab(int _Num)
	{
		// Reset
		_Button[_Selected].normalSprite = "ui_component_Menu_Box01";

		// Change
		_Selected = _Num;
		_Button[_Selected].normalSprite = "Button0";

		// 초기화
		ResetScroll();

		// 검색
		SingleTon<NetworkMgr>.Instance.SelectRanking(_Selected);
	}
	
	// Get
	public int GetSelected()
	{
		return _Selected;
	}

	// Set
	public void SetScroll()
	{
		// Scroll
		_DynamicScroll[0].SetCnt(_R_Rank.Count);

		// Set
		_DynamicScroll[0].SetList();
		_DynamicScroll[0].PositionReset();
	}
	public void ResetScroll()
	{
		// Reset
		_R_Rank.Clear();
		_P_LV.Clear();
		_P_Name.Clear();
		_R_Value.Clear();

		// Scroll
		_DynamicScroll[0].SetCnt(0);

		// Set
		_DynamicScroll[0].SetList();
	}

	// MyRank
	public void SetMyRank(int _Rank)
	{
		// Rank
		if(_Rank > 0)
		{
			// A rank above 0 is formatted into the language text, so 12 shows as that text with
			// 12. A rank of 0 or less blanks the label.
			_Label[1].text = string.Format(SingleTon<TableMgr>.Instance.GetLanguage(_Label[1], 217), _Rank);
		}
		else
		{
			_Label[1].text = string.Empty;
		}
	}

	// Ranking
	public void SetRanking(int _Rank, int _LV, string _Name, int _Value)
	{
		// 셋팅
		_R_Rank.Add(_Rank);
		_P_LV.Add(_LV);
		_P_Name.Add(_Name);
		_R_Value.Add(_Value);
	}
	public int GetRank(int _Num)
	{
		// Get
		return _R_Rank[_Num];
	}
	public double GetPlayerLV(int _Num)
	{
		// Get
		return _P_LV[_Num];
	}
	public string GetPlayerName(int _Num)
	{
		// Get
		return _P_Name[_Num];
	}
	public int GetRankValue(int _Num)
	{
		// Get
		return _R_Value[_Num];
	}
}
