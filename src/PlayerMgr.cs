/*
 * Holds the signed-in player's state in memory, mostly as Encription.Int values, and sends each
 * change to NetworkMgr unless a caller passes _Network false. SetLength must run first: it sizes
 * the item, hero, achievement, attribute and quest arrays from TableMgr counts and turns the timer
 * checks off. Once SetCheckTime(true) is called, Update runs each frame to refill charge items,
 * pay out quest income and end an expired speed boost, all measured against SystemMgr timestamps.
 * Spending items through SetItem feeds the daily, weekly and accumulated achievement counters.
 * Several setters add their argument to the stored value instead of replacing it, so check each
 * one before reusing it.
 */
using UnityEngine;
using System;

public class PlayerMgr : SingleTon<PlayerMgr>
{
	/// <summary>
	/// Gates the timer work in Update; SetLength clears it and only SetCheckTime turns it back on.
	/// </summary>
	bool _CheckTime;

	// 유저 정보
	Encription.Int _IDX;				// 유저 IDX
	string _Name;						// 유저 이름
	Encription.Int _Prologue;			// 진행중인 프롤로그

	// 유저 정보
	Encription.Int _LV;					// 레벨
	Encription.Int _EXP;				// 경험치

	Encription.Int _Episode;			// 에피소드
	Encription.Int _Speed;				// 속도배율
	/// <summary>
	/// Timestamp at which the speed multiplier ends; Update compares it to SystemMgr.GetTimestamp.
	/// </summary>
	double _SpeedTime;					// 속도배율 시간
	Encription.Int _Rebirth;			// 리버스 횟수
	/// <summary>
	/// Timestamp until which the click is on cooldown; SetCoolTime sets it 20 units after now.
	/// </summary>
	double _CoolTime;					// 버러지 클릭 쿨타임

	double[] _Item;							// 아이템
	Encription.Int[] _ResetItem;			// 재도전 횟수 증가권
	Encription.Int[] _ChargeItem;			// 충전형 아이템
	/// <summary>
	/// Per charge item, the timestamp from which the next refill is counted.
	/// </summary>
	double[] _ChargeTime;					// 충전형 아이템 시간

	Encription.Int[] _HeroLV;				// 영웅 레벨
	Encription.Int[] _HeroSlot;				// 영웅의 슬롯
	
	Encription.Int[] _AchieveDailyNum;		// 일일 업적 목표
	Encription.Int[] _AchieveDailyLv;		// 일일 업적 레벨
	double[] _AchieveDailyValue;			// 일일 업적 현재 수치

	Encription.Int[] _AchieveWeeklyNum;		// 주간 업적 목표
	Encription.Int[] _AchieveWeeklyLv;		// 주간 업적 레벨
	double[] _AchieveWeeklyValue;			// 주간 업적 현재 수치

	Encription.Int[] _AchieveAccumulateLv;		// 누적 업적 레벨
	double[] _AchieveAccumulateValue;			// 누적 업적 현재 수치

	Encription.Int[] _AttributeNormalLV;		// 일반 속성 레벨
	Encription.Int[] _AttributePremiumLV;		// 프리미엄 속성 레벨

	Encription.Int[] _QuestLV;
	/// <summary>
	/// Per quest, the timestamp from which the next payout is counted.
	/// </summary>
	double[] _QuestTime;

	/// <summary>
	/// Resets episode, speed and rebirth, and allocates every array at the size TableMgr reports,
	/// which discards earlier contents; the array-based getters and setters throw until this has
	/// run.
	/// </summary>
	public void SetLength()
	{
		_Episode.Self = 0;
		_Speed.Self = 1;
		_SpeedTime = 0;
		_Rebirth.Self = 0;

		_Item = new double[SingleTon<TableMgr>.Instance.GetItemCnt()];
		_ResetItem = new Encription.Int[SingleTon<TableMgr>.Instance.GetResetItemCnt()];
		_ChargeItem = new Encription.Int[SingleTon<TableMgr>.Instance.GetChargeItemCnt()];
		_ChargeTime = new double[SingleTon<TableMgr>.Instance.GetChargeItemCnt()];

		_HeroSlot = new Encription.Int[SingleTon<TableMgr>.Instance.GetHeroCnt()];
		_HeroLV = new Encription.Int[SingleTon<TableMgr>.Instance.GetHeroCnt()];

		_AchieveDailyNum = new Encription.Int[SingleTon<TableMgr>.Instance.GetAchieveCnt(0)];
		_AchieveDailyLv = new Encription.Int[SingleTon<TableMgr>.Instance.GetAchieveCnt(0)];
		_AchieveDailyValue = new double[SingleTon<TableMgr>.Instance.GetAchieveCnt(0)];

		_AchieveWeeklyNum = new Encription.Int[SingleTon<TableMgr>.Instance.GetAchieveCnt(1)];
		_AchieveWeeklyLv = new Encription.Int[SingleTon<TableMgr>.Instance.GetAchieveCnt(1)];
		_AchieveWeeklyValue = new double[SingleTon<TableMgr>.Instance.GetAchieveCnt(1)];

		_AchieveAccumulateLv = new Encription.Int[SingleTon<TableMgr>.Instance.GetAchieveCnt(2)];
		_AchieveAccumulateValue = new double[SingleTon<TableMgr>.Instance.GetAchieveCnt(2)];

		// Normal attributes use table type 1 and premium attributes use type 0, matching the
		// _PriceType cases in SetAttributeLV.
		_AttributeNormalLV = new Encription.Int[SingleTon<TableMgr>.Instance.GetAttributeCnt(1)];
		_AttributePremiumLV = new Encription.Int[SingleTon<TableMgr>.Instance.GetAttributeCnt(0)];

		_QuestLV = new Encription.Int[SingleTon<TableMgr>.Instance.GetQuestCnt()];
		_QuestTime = new double[SingleTon<TableMgr>.Instance.GetQuestCnt()];

		_CheckTime = false;
	}

	public void SetCheckTime(bool _CheckTime)
	{
		this._CheckTime = _CheckTime;
	}

	public bool GetCheckTime()
	{
		return _CheckTime;
	}

	void Update()
	{
		if(_CheckTime == true)
		{
			//충전형 아이템 체크하기
			for(int i = 0;i < _ChargeItem.Length;i++)
			{
				// Refill runs only below the cap, so a full item's timer is left stale;
				// UseChargeItem restarts it when spending from full.
				if( GetChargeItem(i) < SingleTon<TableMgr>.Instance.GetChargeItemMax(i))
				{
					double _Temp = (SingleTon<SystemMgr>.Instance.GetTimestamp()) - GetChargeItemTime(i);
					double _ChargeItemTime = SingleTon<TableMgr>.Instance.GetChargeItemTime(i);
					// Whole refill periods elapsed, plus the leftover. Example: 250 elapsed with a
					// 100 period gives 2 charges and 50 left over, so the new start is now minus
					// 50 and the partial progress carries into the next period.
					int _Count = (int)(_Temp/_ChargeItemTime);
					double _Error = _Temp%_ChargeItemTime;
					
					if(_Count >= 1)
					{
						// Caps the gain at the room left below the maximum: 5 earned with 3 held
						// and a max of 4 adds only 1. The extra periods are dropped, because the
						// timer still moves to now minus the remainder.
						_Count = Mathf.Clamp( (_Count), 0, (SingleTon<TableMgr>.Instance.GetChargeItemMax(i)- GetChargeItem(i)));
						AddChargeItem(i, _Count, (SingleTon<SystemMgr>.Instance.GetTimestamp() - _Error));
					}
				}
			}

			//3종류의 퀘스트 체크하기
			for(int i = 0;i < _QuestLV.Length;i++)
			{
				// Only quests with a level above zero earn anything.
				if(GetQuestLV(i) > 0)
				{
					double _Temp = (SingleTon<SystemMgr>.Instance.GetTimestamp()) - GetQuestTime(i);
					double _QuestTime = SingleTon<TableMgr>.Instance.GetQuestTime(i);
					int _Count = (int)(_Temp/_QuestTime);
					double _Error = _Temp%_QuestTime;
					
					if(_Count >= 1)
					{
						// Pays item 1 for each whole period: the table's product value plus
						// LV*(LV+1)/2, so LV 3 adds 6 per period. The multiplication happens
						// before the division, so the halving is exact.
						SingleTon<PlayerMgr>.Instance.SetItem(1, _Count * (SingleTon<TableMgr>.Instance.GetQuestProductValue(i) + (GetQuestLV(i) + 1) * GetQuestLV(i)/2), true);
						// As with the charge timer, the new start keeps the leftover fraction of a
						// period.
						ResetQuestTime(i, SingleTon<SystemMgr>.Instance.GetTimestamp() - _Error);
					}
				}
			}

			//속도배율 아이템 체크하기
			if(GetSpeed() > 1)
			{
				// Once the boost time has passed, this drops back to 1x and syncs, keeping the end
				// time as it is.
				if(GetSpeedTime() < SingleTon<SystemMgr>.Instance.GetTimestamp())
				{
					SetSpeed(1, _SpeedTime, true);
				}
			}
		}
	}

	public void SetIDX(int _Data)
	{
		_IDX.Self = _Data;
	}

	public int GetIDX()
	{
		return _IDX.Self;
	}

	public void SetName(string _P_Name, bool _Network = true)
	{
		_Name = _P_Name;

		if(_Network == true)
		{
			SingleTon<NetworkMgr>.Instance.UpdatePlayerName();
		}
	}

	public string GetName()
	{
		return _Name;
	}

	public void SetPrologue(int _P_Prologue, bool _Network = true)
	{
		_Prologue.Self = _P_Prologue;

		if(_Network == true)
		{
			SingleTon<NetworkMgr>.Instance.UpdatePlayerPrologue();
		}
	}

	public int GetPrologue()
	{
		return _Prologue.Self;
	}

	public void SetLV(int _P_LV)
	{
		_LV.Self = _P_LV;
	}

	public int GetLV()
	{
		return _LV.Self;
	}

	public void SetEXP(int _P_EXP)
	{
		_EXP.Self = _P_EXP;
	}

	public int GetEXP()
	{
		return _EXP.Self;
	}

	/// <summary>
	/// Adds experience only while the level is below the table's EXP entry count. At most one level
	/// is gained per call. With EXP 90, a threshold of 100 and 30 added, EXP becomes 20, the level
	/// rises by one and the level-up popup shows. The server is updated whether or not a level was
	/// gained.
	/// </summary>
	public void ADDEXP(int _ADD)
	{
		if(_LV.Self < SingleTon<TableMgr>.Instance.GetEXPCnt() )
		{
			_EXP.Self += _ADD;

			if( _EXP.Self >= SingleTon<TableMgr>.Instance.GetEXP())
			{
				_EXP.Self -= SingleTon<TableMgr>.Instance.GetEXP();
				_LV.Self++;
				SingleTon<LVMgr>.Instance.Show();
			}

			SingleTon<NetworkMgr>.Instance.UpdatePlayerEXP();
		}
	}


	/// <summary>
	/// Adds _ADD to the episode counter. With syncing on, it first raises accumulated achievement
	/// category 2 by the difference, so that its value equals the old total plus _ADD whenever that
	/// total is higher.
	/// </summary>
	public void SetEpisode(int _ADD, bool _Network = true)
	{
		if(_Network == true)
		{
			SingleTon<NetworkMgr>.Instance.UpdatePlayerEpisode(_ADD);

			if( GetAchieveValue(2, 2) < (_Episode.Self + _ADD) )
			{
				SetAchieveValue(2, 2, (_Episode.Self + _ADD) - GetAchieveValue(2, 2), true);
			}
		}

		_Episode.Self += _ADD;


	}

	/// <summary>
	/// With _Full set this returns the raw counter. Otherwise it maps the counter into the episode
	/// table as (episode - 1) modulo the episode count, so episode 7 with 5 table episodes gives
	/// index 1.
	/// </summary>
	public int GetEpisode(bool _Full)
	{
		if(_Full == true)
		{
			return _Episode.Self;
		}
		else
		{
			return (_Episode.Self-1) % SingleTon<TableMgr>.Instance.GetEpisodeCnt();
		}
	}

	/// <summary>
	/// Applies the multiplier to SystemMgr's time scale at once, then syncs.
	/// </summary>
	public void SetSpeed(int _P_Speed, double _P_SpeedTime, bool _Network = true)
	{
		_Speed.Self = _P_Speed;
		_SpeedTime = _P_SpeedTime;
		SingleTon<SystemMgr>.Instance.SetTimeScale(_Speed.Self);

		if(_Network == true)
		{
			SingleTon<NetworkMgr>.Instance.UpdatePlayerSpeed();
		}
	}

	public int GetSpeed()
	{
		return _Speed.Self;
	}

	public double GetSpeedTime()
	{
		return _SpeedTime;
	}

	/// <summary>
	/// Adds to the rebirth count instead of assigning it.
	/// </summary>
	public void SetRebirth(int _Data)
	{
		_Rebirth.Self += _Data;
	}

	public int GetRebirth()
	{
		return _Rebirth.Self;
	}

	public void SetCoolTime()
	{
		_CoolTime = SingleTon<SystemMgr>.Instance.GetTimestamp() + 20;
	}

	public double GetCoolTime()
	{
		return _CoolTime;
	}

	/// <summary>
	/// Adds _I_Value to the item, with a negative value spending it. If the sum would pass
	/// double.MaxValue, it becomes infinity, which the check catches, and the amount is cut to
	/// reach exactly the maximum. With syncing off, neither the server update nor the achievement
	/// tracking happens.
	/// </summary>
	public void SetItem(int _I_IDX, double _I_Value, bool _Network = true)
	{
		// 오버되면 맥스로 바꾸기
		if(_Item[_I_IDX]+_I_Value > double.MaxValue)
		{
			_I_Value = double.MaxValue-_Item[_I_IDX];
		}


		if(_Network == true)
		{
			SingleTon<NetworkMgr>.Instance.UpdateItem(_I_IDX, _I_Value);

			// Spending item 0 or 1 adds the spent amount, as a positive number, to the accumulated
			// achievement of the same category. It also adds to the daily and weekly ones, but
			// only when the current goal's table IDX equals that item number.
			if(_I_Value < 0)
			{
				switch(_I_IDX)
				{
				case 0:
					{
						if(GetAchieveIDX(0,0) == 0)
						{
							SetAchieveValue(0, 0, -_I_Value, true);
						}

						if(GetAchieveIDX(1,0) == 0)
						{
							SetAchieveValue(1, 0, -_I_Value, true);
						}

						SetAchieveValue(2, 0, -_I_Value, true);
					}break;
					case 1:
					{
						if(GetAchieveIDX(0,1) == 1)
						{
							SetAchieveValue(0, 1, -_I_Value, true);
						}
						if(GetAchieveIDX(1,1) == 1)
						{
							SetAchieveValue(1, 1, -_I_Value, true);
						}
						
						SetAchieveValue(2, 1, -_I_Value, true);
					}break;
				}
			}
			
		}

		_Item[_I_IDX] += _I_Value;
	}

	public double GetItem(int _I_IDX)
	{
		return _Item[_I_IDX];
	}

	/// <summary>
	/// Adds _RI_Change to the count rather than assigning it.
	/// </summary>
	public void SetResetItem(int _RI_IDX, int _RI_Change, bool _Network = true)
	{
		if(_Network == true)
		{
			SingleTon<NetworkMgr>.Instance.UpdateResetItem(_RI_IDX, _RI_Change);
		}
		
		_ResetItem[_RI_IDX].Self += _RI_Change;
	}

	public int GetResetItem(int _RI_IDX)
	{
		return _ResetItem[_RI_IDX].Self;
	}

	/// <summary>
	/// Assigns the count and the refill start without syncing.
	/// </summary>
	public void SetChargeItem(int _CI_IDX, int _CI_Value, double _CI_Time)
	{
		_ChargeItem[_CI_IDX].Self = _CI_Value;
		_ChargeTime[_CI_IDX] = _CI_Time;
	}

	/// <summary>
	/// Adds charges, moves the refill start to _CI_Time and sends only the change to the server.
	/// </summary>
	public void AddChargeItem(int _CI_IDX, int _CI_Change, double _CI_Time)
	{
		_ChargeTime[_CI_IDX] = _CI_Time;
		SingleTon<NetworkMgr>.Instance.UpdateChargeItem(_CI_IDX, _CI_Change);
		_ChargeItem[_CI_IDX].Self += _CI_Change;
	}

	/// <summary>
	/// When spending from a full stack, the refill start is reset to now, because Update does not
	/// advance it while the item is at its cap.
	/// </summary>
	public void UseChargeItem(int _CI_IDX, int _CI_Change)
	{
		if(_ChargeItem[_CI_IDX].Self == SingleTon<TableMgr>.Instance.GetChargeItemMax(_CI_IDX))
		{
			_ChargeTime[_CI_IDX] = SingleTon<SystemMgr>.Instance.GetTimestamp();
		}
		SingleTon<NetworkMgr>.Instance.UpdateChargeItem(_CI_IDX, -_CI_Change);
		_ChargeItem[_CI_IDX].Self -= _CI_Change;
	}

	public int GetChargeItem(int _CI_IDX)
	{
		return _ChargeItem[_CI_IDX].Self;
	}

	public double GetChargeItemTime(int _CI_IDX)
	{
		return _ChargeTime[_CI_IDX];
	}

	/// <summary>
	/// Returns the index of the first hero whose slot equals _H_Slot, or -1 if no hero is in that
	/// slot.
	/// </summary>
	public int GetHeroIDX(int _H_Slot)
	{
		return Array.FindIndex(_HeroSlot, delegate (Encription.Int _Slot){
			return _Slot.Self == _H_Slot;
		});
	}

	/// <summary>
	/// Adds _H_LV levels to the hero, and the server gets the same delta.
	/// </summary>
	public void SetHeroLV(int _H_IDX, int _H_LV, bool _Network = true)
	{
		if(_Network == true)
		{
			SingleTon<NetworkMgr>.Instance.UpdateHeroLV(_H_IDX, _H_LV);
		}
		_HeroLV[_H_IDX].Self += _H_LV;
	}

	public int GetHeroLV(int _H_IDX)
	{
		return _HeroLV[_H_IDX].Self;
	}

	public void SetHeroSlot(int _H_IDX, int _H_Slot, bool _Network = true)
	{
		_HeroSlot[_H_IDX].Self = _H_Slot;
		
		if(_Network == true)
		{
			SingleTon<NetworkMgr>.Instance.UpdateHero(_H_IDX);
		}
	}

	public int GetHeroSlot(int _H_IDX)
	{
		return _HeroSlot[_H_IDX].Self;
	}

	/// <summary>
	/// Base attack plus hero level times the per-level gain plus normal attribute 0, then raised 5%
	/// per player level and truncated: 100 at player level 3 gives 100 + 15 = 115. Defence and HP
	/// below follow the same formula, using normal attributes 1 and 2.
	/// </summary>
	public int GetHeroAttack(int _H_IDX)
	{
		int _Temp = SingleTon<TableMgr>.Instance.GetHeroAttack(_H_IDX)+(_HeroLV[_H_IDX].Self * SingleTon<TableMgr>.Instance.GetHeroAttackUP(_H_IDX))+ GetAttributeValue(1,0);
		return _Temp + (int)(_Temp * GetLV() *0.05f);
	}

	public int GetHeroDefence(int _H_IDX)
	{	
		int _Temp = SingleTon<TableMgr>.Instance.GetHeroDefence(_H_IDX)+(_HeroLV[_H_IDX].Self * SingleTon<TableMgr>.Instance.GetHeroDefenceUP(_H_IDX))+ GetAttributeValue(1,1);
		return _Temp + (int)(_Temp * GetLV() *0.05f);
	}

	public int GetHeroHP(int _H_IDX)
	{
		int _Temp = SingleTon<TableMgr>.Instance.GetHeroHP(_H_IDX)+(_HeroLV[_H_IDX].Self * SingleTon<TableMgr>.Instance.GetHeroHPUP(_H_IDX))+ GetAttributeValue(1,2);
		return _Temp + (int)(_Temp * GetLV() *0.05f);
	}

	/// <summary>
	/// Assigns the current goal number for daily (0) or weekly (1) achievements; other types are
	/// ignored.
	/// </summary>
	public void SetAchieveNum(int _Type, int _Category, int _Num, bool _Network = true)
	{
		switch(_Type)
		{
		case 0:
			{
				_AchieveDailyNum[_Category].Self = _Num;
				if(_Network == true)
				{
					SingleTon<NetworkMgr>.Instance.UpdateAchieveDaily(_Category);
				}
			}break;
		case 1:
			{
				_AchieveWeeklyNum[_Category].Self = _Num;
				
				if(_Network == true)
				{
					SingleTon<NetworkMgr>.Instance.UpdateAchieveWeekly(_Category);
				}
			}break;
		}
	}

	public int GetAchieveNum(int _Type, int _Category)
	{
		switch(_Type)
		{
		case 0:
			{
				return _AchieveDailyNum[_Category].Self;
			}break;
		case 1:
			{
				return _AchieveWeeklyNum[_Category].Self;
			}break;
		}

		return 0;
	}

	/// <summary>
	/// Looks up the table IDX of the current goal; any type other than daily or weekly asks the
	/// table with goal number 0.
	/// </summary>
	public int GetAchieveIDX(int _Type, int _Category)
	{
		switch(_Type)
		{
		case 0:
			{
				return SingleTon<TableMgr>.Instance.GetAchieveIDX(_Type, _Category, _AchieveDailyNum[_Category].Self);
			}break;
		case 1:
			{
				return SingleTon<TableMgr>.Instance.GetAchieveIDX(_Type, _Category, _AchieveWeeklyNum[_Category].Self);
			}break;
		}
		
		return SingleTon<TableMgr>.Instance.GetAchieveIDX(_Type, _Category, 0);
	}

	/// <summary>
	/// Adds _Lv to the level; any type other than 0 or 1 is treated as accumulated.
	/// </summary>
	public void SetAchieveLV(int _Type, int _Category, int _Lv, bool _Network = true)
	{
		switch(_Type)
		{
		case 0:
			{
				_AchieveDailyLv[_Category].Self += _Lv;
				if(_Network == true)
				{
					SingleTon<NetworkMgr>.Instance.UpdateAchieveDaily(_Category);
				}
			}break;
		case 1:
			{
				_AchieveWeeklyLv[_Category].Self += _Lv;
				if(_Network == true)
				{
					SingleTon<NetworkMgr>.Instance.UpdateAchieveWeekly(_Category);
				}
			}break;
		default:
			{
				_AchieveAccumulateLv[_Category].Self += _Lv;
				if(_Network == true)
				{
					SingleTon<NetworkMgr>.Instance.UpdateAchieveAccumulate(_Category);
				}
			}break;
		}
	}

	public int GetAchieveLV(int _Type, int _Category)
	{
		switch(_Type)
		{
		case 0:
			{
				return _AchieveDailyLv[_Category].Self;
			}break;
		case 1:
			{
				return _AchieveWeeklyLv[_Category].Self;
			}break;
		default:
			{
				return _AchieveAccumulateLv[_Category].Self;
			}break;
		}
	}

	/// <summary>
	/// Adds _Value to the progress, clamped at double.MaxValue the same way as in SetItem; any type
	/// other than 0 or 1 goes to the accumulated array.
	/// </summary>
	public void SetAchieveValue(int _Type, int _Category, double _Value, bool _Network = true)
	{
		switch(_Type)
		{
		case 0:
			{
				if(_AchieveDailyValue[_Category]+_Value > double.MaxValue)
				{
					_Value = double.MaxValue-_AchieveDailyValue[_Category];
				}

				_AchieveDailyValue[_Category] += _Value;
				if(_Network == true)
				{
					SingleTon<NetworkMgr>.Instance.UpdateAchieveDaily(_Category);
				}
			}break;
		case 1:
			{
				if(_AchieveWeeklyValue[_Category]+_Value > double.MaxValue)
				{
					_Value = double.MaxValue-_AchieveWeeklyValue[_Category];
				}

				_AchieveWeeklyValue[_Category] += _Value;
				if(_Network == true)
				{
					SingleTon<NetworkMgr>.Instance.UpdateAchieveWeekly(_Category);
				}
			}break;
		default:
			{
				if(_AchieveAccumulateValue[_Category]+_Value > double.MaxValue)
				{
					_Value = double.MaxValue-_AchieveAccumulateValue[_Category];
				}

				_AchieveAccumulateValue[_Category] += _Value;
				if(_Network == true)
				{
					SingleTon<NetworkMgr>.Instance.UpdateAchieveAccumulate(_Category);
				}
			}break;
		}
	}

	public double GetAchieveValue(int _Type, int _Category)
	{
		switch(_Type)
		{
		case 0:
			{
				return _AchieveDailyValue[_Category];
			}break;
		case 1:
			{
				return _AchieveWeeklyValue[_Category];
			}break;
		default:
			{
				return _AchieveAccumulateValue[_Category];
			}break;
		}
	}

	/// <summary>
	/// Adds _Value levels to a premium (0) or normal (1) attribute; for any other type nothing
	/// changes, but the server update is still sent.
	/// </summary>
	public void SetAttributeLV(int _PriceType, int _Num, int _Value, bool _Network = true)
	{
		switch(_PriceType)
		{
		case 0:
			{
				_AttributePremiumLV[_Num].Self += _Value;
			}break;
		case 1:
			{
				_AttributeNormalLV[_Num].Self += _Value;
			}break;
		}
		
		if(_Network == true)
		{
			SingleTon<NetworkMgr>.Instance.UpdateAttribute( _PriceType, _Num);
		}
	}

	public int GetAttributeLV(int _PriceType, int _Num)
	{
		switch(_PriceType)
		{
		case 0:
			{
				return _AttributePremiumLV[_Num].Self;
			}break;
		case 1:
			{
				return _AttributeNormalLV[_Num].Self;
			}break;
		}
		return 0;
	}

	/// <summary>
	/// The effect is the table's per-level value times the current level, so level 0 gives 0.
	/// </summary>
	public int GetAttributeValue(int _PriceType, int _Num)
	{
		return SingleTon<TableMgr>.Instance.GetAttributeValue(_PriceType, _Num)*GetAttributeLV(_PriceType, _Num);
	}

	/// <summary>
	/// Per-level cost times level, plus a base cost value, plus the level itself: cost 10 and base
	/// 50 at level 2 give 20 + 50 + 2 = 72.
	/// </summary>
	public int GetAttributeCost(int _PriceType, int _Num)
	{
		return SingleTon<TableMgr>.Instance.GetAttributeCost(_PriceType, _Num)*GetAttributeLV(_PriceType, _Num) + SingleTon<TableMgr>.Instance.GetAttributeCostValue(_PriceType, _Num) + GetAttributeLV(_PriceType, _Num);
	}

	/// <summary>
	/// Returns the highest quest index with a level above zero, or -1 if no quest has started.
	/// </summary>
	public int GetQuestStep()
	{
		for(int i = (_QuestLV.Length-1);i >= 0;i--)
		{
			if(_QuestLV[i].Self > 0)
			{
				return i;
			}
		}

		return -1;
	}

	public void SetQuest(int _Q_IDX, int _Q_LV, double _Q_Time)
	{
		_QuestLV[_Q_IDX].Self = _Q_LV;
		_QuestTime[_Q_IDX] = _Q_Time;
	}

	/// <summary>
	/// Starting a quest from level 0 sets its timer to now, so earnings count from this moment;
	/// later raises keep the running timer.
	/// </summary>
	public void AddQuestLV(int _Q_IDX, int _ADD)
	{
		if(_QuestLV[_Q_IDX].Self == 0)
		{
			_QuestTime[_Q_IDX] = SingleTon<SystemMgr>.Instance.GetTimestamp();
		}

		_QuestLV[_Q_IDX].Self += _ADD;

		SingleTon<NetworkMgr>.Instance.UpdateQuest(_Q_IDX);
	}

	public void ResetQuestTime(int _Q_IDX, double _Time)
	{
		_QuestTime[_Q_IDX] = _Time;

		SingleTon<NetworkMgr>.Instance.UpdateQuest(_Q_IDX);
	}

	public int GetQuestLV(int _Q_IDX)
	{
		return _QuestLV[_Q_IDX].Self;
	}

	public double GetQuestTime(int _Q_IDX)
	{
		return _QuestTime[_Q_IDX];
	}
}
