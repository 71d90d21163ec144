/*
 * Runs the main panel with three tabs, quest, hero and attribute. Each tab owns an object, a tab
 * button and a dynamic scroll at the same index. _SelectedTab picks the active tab. ChangeTab
 * empties and hides the old tab and reveals the new one, then SetQuest, SetHero or SetAttribute
 * fills the scroll at _SelectedTab. The hero and attribute tabs each keep a sub-selection, in
 * _SelectedLV and _SelectedAttribute, that other code can read through the getters. The remaining
 * buttons open other popups.
 */
using UnityEngine;

public class PublicUIMgr : ScrollPopup<PublicUIMgr>
{
	// 오브젝트
	public GameObject[] _Obj;

	// 텝
	public UILabel[] _LabelTab;
	/// <summary>
	/// _ButtonTab, _Obj and _DynamicScroll share tab indices 0 to 2. The selected tab's button is
	/// hidden and its object is shown.
	/// </summary>
	public GameObject[] _ButtonTab;
	/// <summary>
	/// Starts at 0, so the first SetScreen opens the quest tab. It is not reset on close, so
	/// reopening returns to the last tab used.
	/// </summary>
	int _SelectedTab;

	// 색상
	public Color[] _Color;

	// 퀘스트
	public UILabel[] _LabelQuest;
	public UITexture[] _TextureQuest;

	// 히어로
	public UILabel[] _LabelHero;
	public UIButton[] _ButtonLV;
	/// <summary>
	/// Holds 0 or 1, set by Click_Lv1 and Click_Lv10. SetHero resets it to 0 each time the hero tab
	/// is filled.
	/// </summary>
	int _SelectedLV;

	// 스탯
	public UILabel[] _LabelAttribute;
	public UIButton[] _ButtonAttribute;
	/// <summary>
	/// Holds 1 for Click_Normal and 0 for Click_Premium. It picks the highlighted button and the
	/// type passed to GetAttributeCnt. SetAttribute resets it to 1.
	/// </summary>
	int _SelectedAttribute;

	// Open
	public void Show()
	{
		// Does nothing when the panel is already visible, so a second Show does not rebuild the
		// open tab.
		if(_Visible[0].activeSelf == false)
		{
			// Popup
			Open();

			// Screen
			SetScreen();
		}
	}

	// Set
	public void SetScreen()
	{
		// 언어
		_LabelTab[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelTab[0], 365);
		_LabelTab[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelTab[1], 322);
		_LabelTab[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelTab[2], 364);
		_LabelTab[3].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelTab[3], 365);
		_LabelTab[4].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelTab[4], 322);
		_LabelTab[5].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelTab[5], 364);

		// Set
		switch(_SelectedTab)
		{
			// ChangeTab runs with the tab that is already selected, which clears and refills it.
			// OptionMgr relies on this when it calls SetScreen after a language change.
			case 0:
			{
				ChangeTab(0);
				SetQuest();
				
				break;
			}
			case 1:
			{
				ChangeTab(1);
				SetHero();
				
				break;
			}
			case 2:
			{
				ChangeTab(2);
				SetAttribute();
				
				break;
			}
		}
	}

	// Update
	void Update()
	{
		// The currency-2 label is refreshed only while the attribute tab's object, index 2, is
		// active.
		if(_Obj[2].activeSelf == true)
		{
			// 블랙 재화
			_LabelAttribute[0].text = SingleTon<SystemMgr>.Instance.GetDoubleString(SingleTon<PlayerMgr>.Instance.GetItem(2));
		}
	}

	// Close
	public void Close()
	{
		base.Close();
	}

	// 상점
	public void Click_Store()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 팝업
		SingleTon<StoreMgr>.Instance.Show(1);
	}

	// 업적
	public void Click_Achieve()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 팝업
		SingleTon<AchieveMgr>.Instance.Show();
	}

	// 랭킹
	public void Click_Ranking()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 팝업
		SingleTon<RankingMgr>.Instance.Show();
	}

	// 우편함
	public void Click_Mail()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 팝업
		SingleTon<MailMgr>.Instance.Show();
	}

	// 옵션
	public void Click_Option()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 팝업
		SingleTon<OptionMgr>.Instance.Show();
	}

	// 퀘스트
	public void Click_Quest()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 텝
		ChangeTab(0);
		
		// 퀘스트
		SetQuest();
	}

	// 영웅
	public void Click_Hero()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 텝
		ChangeTab(1);
		
		// 영웅
		SetHero();
	}

	// 스탯
	public void Click_Attribute()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// 텝
		ChangeTab(2);
		
		// 스탯
		SetAttribute();
	}

	// 텝
	void ChangeTab(int _Tab)
	{
		// 초기화
		_DynamicScroll[_SelectedTab].SetCnt(0);
		// The old tab is cleared through _SelectedTab before it is reassigned. Assigning first
		// would clear the new tab instead. When _Tab equals the current tab, the object is hidden
		// and then shown again.
		_DynamicScroll[_SelectedTab].SetList();
		_DynamicScroll[_SelectedTab].PositionReset();
		_ButtonTab[_SelectedTab].SetActive(true);
		_Obj[_SelectedTab].SetActive(false);

		// 변경
		_SelectedTab = _Tab;
		_ButtonTab[_SelectedTab].SetActive(false);
		_Obj[_SelectedTab].SetActive(true);
	}
	
	// 퀘스트
	public void SetQuest()
	{
		// 퀘스트
		int Quest = Mathf.Clamp(SingleTon<PlayerMgr>.Instance.GetQuestStep() + 1, 0, SingleTon<TableMgr>.Instance.GetQuestCnt() - 1);
		
		// Scroll
		_DynamicScroll[_SelectedTab].SetCnt(SingleTon<TableMgr>.Instance.GetQuestCnt());

		// Set
		_DynamicScroll[_SelectedTab].SetList();
		_DynamicScroll[_SelectedTab].PositionReset();
		
		// 텍스트
		_LabelQuest[0].text = SingleTon<TableMgr>.Instance.GetQuestName(_LabelQuest[0], Quest);
		// Quest is the quest step plus one, clamped to the range 0 to count minus 1. With 10
		// quests, step 3 gives 4 and step 9 gives 10, clamped to 9. When the episode is past the
		// quest's max stage, the price is shown with its icon and the label shifted 10 units
		// right. Otherwise a language text is shown with no icon.
		if(SingleTon<PlayerMgr>.Instance.GetEpisode(true) > SingleTon<TableMgr>.Instance.GetQuestMaxStage(Quest))
		{
			_LabelQuest[1].text = SingleTon<SystemMgr>.Instance.GetDoubleString(SingleTon<TableMgr>.Instance.GetQuestPriceValue(Quest));
			_LabelQuest[1].transform.localPosition = new Vector3(10.0f, 0.0f, 0.0f);

			_TextureQuest[1].gameObject.SetActive(true);
		}
		else
		{
			_LabelQuest[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelQuest[1], 372);
			_LabelQuest[1].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

			_TextureQuest[1].gameObject.SetActive(false);
		}
		// The icon cycles through seven textures by Quest % 7, and the background colour steps by
		// Quest / 7, clamped to the last colour. For example, quest 15 uses icon 1 and colour 2.
		_LabelQuest[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelQuest[2], 363);
		
		// 아이콘
		_TextureQuest[0].mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Quest", Quest % 7);		

		// 배경
		_TextureQuest[0].color = _Color[Mathf.Clamp(Quest / 7, 0, _Color.Length - 1)];
	}
	
	// 업
	public void Click_QuestUP()
	{
		// 퀘스트
		int Quest = Mathf.Clamp(SingleTon<PlayerMgr>.Instance.GetQuestStep() + 1, 0, SingleTon<TableMgr>.Instance.GetQuestCnt() - 1);
		
		// 진행 스테이지
		if(SingleTon<PlayerMgr>.Instance.GetEpisode(true) > SingleTon<TableMgr>.Instance.GetQuestMaxStage(Quest))
		{
			// 가격
			int Price = SingleTon<TableMgr>.Instance.GetQuestPriceValue(Quest);
			
			// 확인
			if(Quest < SingleTon<TableMgr>.Instance.GetQuestCnt() && 
			   SingleTon<PlayerMgr>.Instance.GetQuestLV(Quest) < 1 &&
			   SingleTon<PlayerMgr>.Instance.GetItem(1) >= Price)
			{
				// 재화
				SingleTon<PlayerMgr>.Instance.SetItem(1, -Price, true);
				
				// 레벨
				SingleTon<PlayerMgr>.Instance.AddQuestLV(Quest, 1);
	
				// 갱신
				SetQuest();
			}
		}
		else
		{
			// 팝업
			SingleTon<OneButtonMgr>.Instance.Show(null, 0, 2, string.Format(SingleTon<TableMgr>.Instance.GetLanguage(null, 371), SingleTon<TableMgr>.Instance.GetQuestMaxStage(Quest)));
		}
	}

	// 히어로
	void SetHero()
	{
		// Scroll
		_DynamicScroll[_SelectedTab].SetCnt(SingleTon<TableMgr>.Instance.GetHeroSlot());
		
		// Set
		_DynamicScroll[_SelectedTab].SetList();
		// Row count comes from GetHeroSlot. ChangeLV(0) then resets the level selection every time
		// the tab is filled.
		_DynamicScroll[_SelectedTab].PositionReset();

		// 텍스트
		_LabelHero[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelHero[0], 323);

		// LV
		ChangeLV(0);
	}

	// LV1
	public void Click_Lv1()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();

		// LV1
		ChangeLV(0);
	}

	// LV10
	public void Click_Lv10()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		
		// LV10
		ChangeLV(1);
	}

	// 변경
	void ChangeLV(int _LV)
	{
		// Reset
		_ButtonLV[_SelectedLV].normalSprite = "ui_component_Menu_Box01";

		// Change
		_SelectedLV = _LV;
		// The previous button's sprite is reset before _SelectedLV changes. Reversing the order
		// would leave the old button highlighted.
		_ButtonLV[_SelectedLV].normalSprite = "Button0";
	}

	// Get
	public int GetSelectedLV()
	{
		// Returns 0 or 1 as last set by ChangeLV.
		return _SelectedLV;
	}

	// 스탯
	void SetAttribute()
	{
		// 언어
		_LabelAttribute[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelAttribute[1], 364);
		_LabelAttribute[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelAttribute[2], 297);
		_LabelAttribute[3].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelAttribute[3], 366);
		_LabelAttribute[4].text = SingleTon<TableMgr>.Instance.GetLanguage(_LabelAttribute[4], 367);

		// 타입
		ChangePriceType(1);
	}
	
	// 보통
	public void Click_Normal()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		
		// 타입
		ChangePriceType(1);
	}
	
	// 프리미엄
	public void Click_Premium()
	{
		// 사운드
		SingleTon<SystemMgr>.Instance._FX[0].Play();	
		
		// 타입
		ChangePriceType(0);
	}

	// 변경
	void ChangePriceType(int _Select)
	{
		// Reset
		_ButtonAttribute[_SelectedAttribute].normalSprite = "ui_component_Menu_Box01";
		
		// Change
		_SelectedAttribute = _Select;		
		// After moving the highlight, the scroll is resized to the attribute count for that type
		// and rebuilt, so switching type replaces the whole list.
		_ButtonAttribute[_SelectedAttribute].normalSprite = "Button0";

		// Scroll
		_DynamicScroll[_SelectedTab].SetCnt(SingleTon<TableMgr>.Instance.GetAttributeCnt(_SelectedAttribute));
		
		// Set
		_DynamicScroll[_SelectedTab].SetList();
		_DynamicScroll[_SelectedTab].PositionReset();
	}
	
	// Get
	public int GetSelectedAttribute()
	{
		// Returns 1 for normal or 0 for premium, as set by ChangePriceType.
		return _SelectedAttribute;
	}
}
