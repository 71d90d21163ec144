/*
 * One formation slot row, slot number _Num + 1. SetScreen looks up the hero placed there, a
 * negative index meaning an empty slot, and Update redraws the level-up mode label, cost and stats
 * every frame. Click_LVUP pays the cost in item 1 and adds one or ten levels depending on
 * PublicUIMgr's mode; Click_Change opens the hero list for this slot.
 */
using UnityEngine;

public class HeroItem : DynamicScrollItem
{
	public UILabel [] _Label;
	public UITexture _Texture;

	#region ▶ Normal
	int _H_IDX = 0;
	#endregion

	//====================================================================

	void Update()
	{
		if(SingleTon<PublicUIMgr>.Instance.GetSelectedLV() == 0)	_Label[5].text = "+ LV 1";
		else	_Label[5].text = "+ LV 10";
		// Empty slots show a cost of 0 and keep the bare stat captions set by SetScreen.
		if(_H_IDX >= 0)	_Label[6].text = SingleTon<SystemMgr>.Instance.GetDoubleString(GetCost());
		else	_Label[6].text = "0";
		if(_H_IDX >= 0)
		{
			_Label[2].text = string.Format("{0}\n{1}", SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], 305), SingleTon<PlayerMgr>.Instance.GetHeroAttack(_H_IDX));
			_Label[3].text = string.Format("{0}\n{1}", SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 306), SingleTon<PlayerMgr>.Instance.GetHeroDefence(_H_IDX));
			_Label[4].text = string.Format("{0}\n{1}", SingleTon<TableMgr>.Instance.GetLanguage(_Label[4], 307), SingleTon<PlayerMgr>.Instance.GetHeroHP(_H_IDX));
		}
	}

	public override void SetScreen()
	{
		_H_IDX = SingleTon<PlayerMgr>.Instance.GetHeroIDX(_Num + 1);
		if(_H_IDX >= 0)
		{
			_Label[0].text = string.Format("[FDCA00FF]{0}[77EE17FF](+0)", SingleTon<TableMgr>.Instance.GetHeroName(_Label[0], _H_IDX));
			_Label[1].text = SingleTon<PlayerMgr>.Instance.GetHeroLV(_H_IDX).ToString();
			_Texture.mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Hero", _H_IDX);
		}
		else
		{
			_Label[0].text = string.Empty;
			_Label[1].text = string.Empty;
			_Label[2].text = string.Format("{0}\n", SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], 305));
			_Label[3].text = string.Format("{0}\n", SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 306));
			_Label[4].text = string.Format("{0}\n", SingleTon<TableMgr>.Instance.GetLanguage(_Label[4], 307));
			_Texture.mainTexture = null;
		}
	}

	/// <summary>
	/// 가격구하기
	/// </summary>
	double GetCost()
	{
		// Mode 0 buys one level at base + step × level. The other mode buys ten, the sum of those
		// single prices for levels L to L+9: 10 × base + step × (10L + 45), written as (2L + 9) ×
		// 5. With base 100, step 20 and level 3, one level costs 160 and ten cost 1000 + 20 × 75 =
		// 2500.
		double _Price1 = 0;
		double _Price2 = 0;
		if(SingleTon<PublicUIMgr>.Instance.GetSelectedLV() == 0)
		{
			_Price1 = SingleTon<TableMgr>.Instance.GetHeroCost(_H_IDX);
			_Price2 = SingleTon<TableMgr>.Instance.GetHeroAddCost(_H_IDX) * SingleTon<PlayerMgr>.Instance.GetHeroLV(_H_IDX);
		}
		else
		{
			_Price1 = SingleTon<TableMgr>.Instance.GetHeroCost(_H_IDX) * 10;
			_Price2 = SingleTon<TableMgr>.Instance.GetHeroAddCost(_H_IDX) * ((SingleTon<PlayerMgr>.Instance.GetHeroLV(_H_IDX) + SingleTon<PlayerMgr>.Instance.GetHeroLV(_H_IDX) + 9) * 5);
		}
		return(_Price1 + _Price2);
	}

	/// <summary>
	/// 레벨업 누르기
	/// </summary>
	public void Click_LVUP()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		if(_H_IDX >= 0)
		{
			double _Cost = GetCost();
			// Item 1 is the currency for hero levels; with too little the click only plays the
			// sound.
			if(SingleTon<PlayerMgr>.Instance.GetItem(1) >= _Cost)
			{
				SingleTon<PlayerMgr>.Instance.SetItem(1, -_Cost);
				if(SingleTon<PublicUIMgr>.Instance.GetSelectedLV() == 0)	SingleTon<PlayerMgr>.Instance.SetHeroLV(_H_IDX, 1);
				else	SingleTon<PlayerMgr>.Instance.SetHeroLV(_H_IDX, 10);
				SetScreen();
			}
		}
	}

	/// <summary>
	/// 교체하기
	/// </summary>
	public void Click_Change()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		SingleTon<HeroListMgr>.Instance.Show(_Num + 1);
	}
}
