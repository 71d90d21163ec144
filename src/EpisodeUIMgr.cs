/*
 * Runs the episode HUD. Start fills in the stage name and the hero buttons once, and Update
 * rewrites the currency, profile, speed, rebirth, EXP and cooldown displays every frame from the
 * player and table data. The button handlers play the first FX clip and open a panel. The skill
 * button acts only during a battle.
 */
using UnityEngine;

public class EpisodeUIMgr : SingleTon<EpisodeUIMgr> {
	
	/// <summary>
	/// Index roles: 0 gold, 1 gems, 2 nickname, 3 level, 4 stage name, 5 speed multiplier, 6
	/// rebirth count, 7 language entry 308, 8 speed time left. The array needs at least nine
	/// labels.
	/// </summary>
	public UILabel[] _Label;
	public UIProgressBar _ProgressBarEXP;

	public GameObject _ObjRebirth;
	public TweenAlpha _StageStart;
	public TweenAlpha _Blind;
	public BtnHero[] _BtnHero;
	public UISprite _SpriteCool;

	void Start() {
		
		SetScreen();
		SetBtnHero();
	}

	/// <summary>
	/// The language entry for the episode name serves as a format string, and the episode number
	/// fills in {0}.
	/// </summary>
	public void SetScreen() {
		
		// 스테이지 이름
		_Label[4].text = string.Format(SingleTon<TableMgr>.Instance.GetLanguage(_Label[4], SingleTon<TableMgr>.Instance.GetEpisodeName()), SingleTon<PlayerMgr>.Instance.GetEpisode(true));
	}
	/// <summary>
	/// The rebirth button appears only once the episode number reaches 50.
	/// </summary>
	void Update() {
		
		// 골드
		_Label[0].text = string.Format("{0:n0}", SingleTon<PlayerMgr>.Instance.GetItem(0));
		// 보석
		_Label[1].text = SingleTon<SystemMgr>.Instance.GetDoubleString(SingleTon<PlayerMgr>.Instance.GetItem(1));
		// 닉네임
		_Label[2].text = SingleTon<PlayerMgr>.Instance.GetName();
		// 레벨
		_Label[3].text = string.Format("Lv {0}", SingleTon<PlayerMgr>.Instance.GetLV());
		
		// 배속
		_Label[5].text = string.Format("{0}x", SingleTon<PlayerMgr>.Instance.GetSpeed());
		// At speed 1 the timer label is blank. Otherwise it shows the speed end time minus the
		// current timestamp.
		if(SingleTon<PlayerMgr>.Instance.GetSpeed() == 1) {
			_Label[8].text = string.Empty;
		} else {
			_Label[8].text = SingleTon<SystemMgr>.Instance.GetTime(SingleTon<PlayerMgr>.Instance.GetSpeedTime() - SingleTon<SystemMgr>.Instance.GetTimestamp(), 2);
		}
		
		// 환생
		_Label[6].text = SingleTon<PlayerMgr>.Instance.GetRebirth().ToString();
		_Label[7].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[7], 308);
		
		// 경험치
		_ProgressBarEXP.value = (float)SingleTon<PlayerMgr>.Instance.GetEXP() / SingleTon<TableMgr>.Instance.GetEXP();
		
		// 스킬 쿨타임
		_SpriteCool.fillAmount = (float)(SingleTon<PlayerMgr>.Instance.GetCoolTime() - SingleTon<SystemMgr>.Instance.GetTimestamp()) / 20;
		// The fill is the cooldown time left divided by 20, so 10 left gives 0.5. The sprite is
		// hidden once the cooldown time has passed.
		_SpriteCool.gameObject.SetActive((SingleTon<PlayerMgr>.Instance.GetCoolTime() > SingleTon<SystemMgr>.Instance.GetTimestamp()));
		
		// 환생 활성화
		_ObjRebirth.SetActive((SingleTon<PlayerMgr>.Instance.GetEpisode(true) >= 50));
	}
	
	#region OnButton
	// 플레이어정보 열기
	public void Click_PlayerInfo() {
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		SingleTon<PlayerInfoMgr>.Instance.Show();
	}
	
	// 골드 구매하기
	public void Click_Item0() {
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		SingleTon<StoreMgr>.Instance.Show(0);
	}
	
	// 보석 구매하기
	public void Click_Item1() {
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		SingleTon<StoreMgr>.Instance.Show(1);
	}
	
	// 환생 열기
	public void Click_Rebirth() {
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		SingleTon<RebirthMgr>.Instance.Show();
	}
	
	// 버프 버튼 셋팅
	private void SetBtnHero() {
		// Slot i maps to button i-1, so _BtnHero needs as many entries as there are hero slots.
		// Empty slots pass their index through unchanged.
		for(int i = 1; i <= SingleTon<TableMgr>.Instance.GetHeroSlot(); i++) {
			int _H_IDX = SingleTon<PlayerMgr>.Instance.GetHeroIDX(i);
			_BtnHero[i - 1].SetHero(_H_IDX);
		}
	}
	
	// 버프 선택
	public void Click_Skill() {
		// The click sound always plays. The skill itself only fires while the episode is in the
		// Battle state.
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		
		// 전투일때
		if(SingleTon<EpisodeMgr>.Instance.GetState() == EpisodeMgr.GameState.Battle) {
			
			SingleTon<SystemMgr>.Instance._FX[2].Play();
			// Starts the cooldown, shakes the camera, plays the skill effect at the camera focus,
			// then lets UnitMgr apply the skill.
			SingleTon<PlayerMgr>.Instance.SetCoolTime();
			SingleTon<CameraMgr>.Instance.SetShake(1.5F);
			SingleTon<EffectMgr>.Instance.CreateSkillEffect(SingleTon<CameraMgr>.Instance.GetFocus().transform);
			SingleTon<UnitMgr>.Instance.Skill();
		}
	}
	#endregion
}
