/*
 * Fills one ranking row for index _Num with rank, level and name from RankingMgr's lists. For
 * ranking type 0 it formats the value into a language string. Other types leave label 3 unchanged.
 */
using UnityEngine;

public class RankingItem : DynamicScrollItem
{
	// 변수
	public UILabel[] _Label;

	// Screen
	public override void SetScreen()
	{
		// 텍스트
		_Label[0].text = SingleTon<RankingMgr>.Instance.GetRank(_Num).ToString();
		_Label[1].text = string.Format("LV.{0}", SingleTon<RankingMgr>.Instance.GetPlayerLV(_Num));
		_Label[2].text = SingleTon<RankingMgr>.Instance.GetPlayerName(_Num);

		// 타입
		switch(SingleTon<RankingMgr>.Instance.GetSelected())
		{
			case 0:
			{
				// 텍스트
				_Label[3].text = string.Format(SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 218), SingleTon<RankingMgr>.Instance.GetRankValue(_Num));
				
				break;
			}
		}
	}
}
