/*
 * Shows one row of the quest scroll for quest index _Num. SetScreen stores the player's level for
 * that quest in _LV and fills the name, level, next price, production and icon. A level of 0 grays
 * the row and hides progress. Update uses _LV to show either elapsed progress or the full
 * duration. Click_Buy spends currency 1 for one level and refreshes the row.
 */
using UnityEngine;

public class QuestItem : DynamicScrollItem
{
	// 변수
	public Color[] _Color;
	public UILabel[] _Label;
	public UITexture[] _Texture;
	public GameObject[] _Obj;
	public UIProgressBar _ProgressBar;
	/// <summary>
	/// Set only in SetScreen. Update and Click_Buy both rely on it, so SetScreen must run again
	/// after the level changes.
	/// </summary>
	int _LV;

	// Update
	void Update()
	{
		// 진행
		if(_LV > 0)
		{
			// Progress is (now minus the quest's start time) divided by the table duration, and
			// the float cast keeps the division fractional. For example, start 100, now 130 and
			// duration 60 give 0.5. Label 5 then shows 60 minus 30, which is 30 remaining.
			_ProgressBar.value = (float)(SingleTon<SystemMgr>.Instance.GetTimestamp() - SingleTon<PlayerMgr>.Instance.GetQuestTime(_Num)) / SingleTon<TableMgr>.Instance.GetQuestTime(_Num);
			_Label[5].text = string.Format("{0}", SingleTon<SystemMgr>.Instance.GetTime(SingleTon<TableMgr>.Instance.GetQuestTime(_Num) - (SingleTon<SystemMgr>.Instance.GetTimestamp() - SingleTon<PlayerMgr>.Instance.GetQuestTime(_Num)), 3));
		}
		else
		{
			_Label[5].text = SingleTon<SystemMgr>.Instance.GetTime(SingleTon<TableMgr>.Instance.GetQuestTime(_Num), 3);
		}
	}

	// Screen
	public override void SetScreen()
	{
		// LV
		_LV = SingleTon<PlayerMgr>.Instance.GetQuestLV(_Num);

		// 텍스트
		_Label[0].text = SingleTon<TableMgr>.Instance.GetQuestName(_Label[0], _Num);
		_Label[1].text = string.Format("Lv {0}", _LV);

		// 최대 레벨
		if(_LV < SingleTon<TableMgr>.Instance.GetQuestMax(_Num))
		{
			// Price is the base price plus _LV, so a base of 5 at level 3 costs 8. Click_Buy
			// computes the same value, so the two must stay in step.
			_Label[2].text = SingleTon<SystemMgr>.Instance.GetDoubleString(SingleTon<TableMgr>.Instance.GetQuestPriceValue(_Num) + _LV);
			_Label[3].text = string.Format(SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 368), _LV + 1);

			_Texture[1].gameObject.SetActive(true);
		}
		else
		{
			_Label[2].text = string.Empty;
			_Label[3].text = string.Format("\n{0}", SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 372));
			
			_Texture[1].gameObject.SetActive(false);
		}
		
		// Production is the base value plus the triangular number _LV*(_LV+1)/2. For example, a
		// base of 10 at level 4 shows 10 + 10 = 20.
		_Label[4].text = SingleTon<SystemMgr>.Instance.GetDoubleString(SingleTon<TableMgr>.Instance.GetQuestProductValue(_Num) + ((_LV + 1) * _LV / 2));

		// 아이콘
		_Texture[0].mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Quest", _Num % 7);		

		// 배경
		_Texture[0].color = _Color[Mathf.Clamp(_Num / 7, 0, _Color.Length - 1)];
		
		// 색상
		if(_LV > 0) 
		{
			_Label[0].color = Color.white;
			_ProgressBar.gameObject.SetActive(true);
			_Texture[0].alpha = 1.0f;
		}
		else
		{
			_Label[0].color = Color.gray;
			_ProgressBar.gameObject.SetActive(false);
			_Texture[0].alpha = 0.5f;
		}

		// 오브젝트
		_Obj[0].SetActive(SingleTon<PlayerMgr>.Instance.GetQuestLV(_Num) > 0);
		// Both objects show only when the quest level, read fresh from PlayerMgr, is above 0.
		_Obj[1].SetActive(SingleTon<PlayerMgr>.Instance.GetQuestLV(_Num) > 0);
	}
	
	// 구입
	public void Click_Buy()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();
				
		// 최대 레벨
		if(_LV < SingleTon<TableMgr>.Instance.GetQuestMax(_Num))
		{
			// 가격
			int Price = SingleTon<TableMgr>.Instance.GetQuestPriceValue(_Num) + _LV;
			
			// 확인
			if(SingleTon<PlayerMgr>.Instance.GetItem(1) >= Price)
			{
				// 재화
				SingleTon<PlayerMgr>.Instance.SetItem(1, -Price, true);
				
				// 레벨
				SingleTon<PlayerMgr>.Instance.AddQuestLV(_Num, 1);

				// Set
				SetScreen();
			}
		}
		else
		{
			// 팝업
			SingleTon<OneButtonMgr>.Instance.Show(null, 2, 373, 0);
		}
	}
}
