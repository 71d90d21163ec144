/*
 * Shows one achievement row for the tab chosen in AchieveMgr, with _Num as the row. SetScreen
 * caches level, reward and target from player and table data, and Update redraws the progress
 * text, slider and button sprite every frame from them. The button's normal sprite doubles as the
 * claim flag: Update sets "Button0" only when progress is full and a level remains, and
 * Click_Reward pays out only while it reads that sprite.
 */
using UnityEngine;

public class AchieveItem : DynamicScrollItem
{
	public UISlider _Slider;
	public UILabel [] _Label;
	public UIButton _Button;
	public UITexture _Texture;

	#region ▶ Normal
	/// <summary>
	/// Current and final level of the row; rows outside tab 2 use a final level of 1, so one claim
	/// finishes them.
	/// </summary>
	int _LV = 0;
	int _MaxLV = 0;
	int _RewardType = 0;
	int _RewardValue = 0;
	int _Max = 0;
	#endregion

	//====================================================================

	void Update()
	{
		float _Achieve = (float)SingleTon<PlayerMgr>.Instance.GetAchieveValue(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num);
		// Clamp so the text never exceeds the target and the slider stops at 1.
		if(_Achieve >= _Max)	_Achieve = _Max;
		_Label[1].text = string.Format("{0} / {1}", SingleTon<SystemMgr>.Instance.GetDoubleString(_Achieve), SingleTon<SystemMgr>.Instance.GetDoubleString(_Max));
		_Slider.value = _Achieve / _Max;
		if(_Slider.value >= 1 && _LV < _MaxLV)	_Button.normalSprite = "Button0";
		else	_Button.normalSprite = "ui_component_Menu_Box01";
	}

	public override void SetScreen()
	{
		int _IDX = SingleTon<PlayerMgr>.Instance.GetAchieveIDX(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num);
		_LV = SingleTon<PlayerMgr>.Instance.GetAchieveLV(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num);
		// Tab 2 rows step through levels, each with its own table entry; other tabs read one entry
		// chosen by GetAchieveNum.
		if(SingleTon<AchieveMgr>.Instance.GetSelected() != 2)
		{
			int _Type = SingleTon<PlayerMgr>.Instance.GetAchieveNum(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num);
			_MaxLV = 1;
			_RewardType = SingleTon<TableMgr>.Instance.GetAchieveRewardType(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num, _Type);
			_RewardValue = SingleTon<TableMgr>.Instance.GetAchieveRewardValue(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num, _Type);
			_Max = SingleTon<TableMgr>.Instance.GetAchieveMax(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num, _Type);
		}
		else
		{
			_MaxLV = SingleTon<TableMgr>.Instance.GetAchieveAccumulateMaxLV(_Num);
			if(_LV < _MaxLV)
			{
				_RewardType = SingleTon<TableMgr>.Instance.GetAchieveRewardType(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num, _LV);
				_RewardValue = SingleTon<TableMgr>.Instance.GetAchieveRewardValue(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num, _LV);
				_Max = SingleTon<TableMgr>.Instance.GetAchieveMax(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num, _LV);
			}
			else
			{
				// Once every level is claimed, show the last entry: with _MaxLV 3 and _LV 3 this
				// reads entry 2, and Update keeps the button plain because 3 < 3 is false.
				_RewardType = SingleTon<TableMgr>.Instance.GetAchieveRewardType(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num, _LV - 1);
				_RewardValue = SingleTon<TableMgr>.Instance.GetAchieveRewardValue(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num, _LV - 1);
				_Max = SingleTon<TableMgr>.Instance.GetAchieveMax(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num, _LV - 1);
			}

		}

		_Texture.mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Item", _RewardType);
		// The info text is a format string whose {0} receives the target.
		_Label[0].text = string.Format(SingleTon<TableMgr>.Instance.GetAchieveInfo(_Label[0], _IDX), _Max);
		_Label[2].text = string.Format("X{0}", _RewardValue);
	}

	public void Click_Reward()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		if(_Button.normalSprite == "Button0")
		{
			SingleTon<OneButtonMgr>.Instance.Show(null, 2, 137);
			SingleTon<PlayerMgr>.Instance.SetAchieveLV(SingleTon<AchieveMgr>.Instance.GetSelected(), _Num, 1);
			SingleTon<PlayerMgr>.Instance.SetItem(_RewardType, _RewardValue);
			// Rereads level and target after the claim so the next Update judges the new state.
			SetScreen();
		}
	}
}
