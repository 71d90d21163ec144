/*
 * Runs an episode as a sequence of phases on a 3 by 3 grid of zones. Start shows the UI, builds
 * the zone positions, loads the saved grid cell, and spawns the episode object and the heroes,
 * then calls CheckPhase. FixedUpdate polls whichever state is active. Ready, Walk and Battle each
 * switch to Idle and call CheckPhase once the units finish. CheckPhase advances _Phase: phase 1
 * readies the heroes, phase 2 makes the first move, and later phases read the table from row
 * _Phase - 3 to choose a battle or a move. When the table rows run out, the episode counter is
 * raised and the scene reloads; a lost battle reloads it too.
 */
using UnityEngine;
using System.Collections;

public class EpisodeMgr : SingleTon<EpisodeMgr> {

	/// <summary>
	/// Idle is not handled in FixedUpdate, so nothing is polled while the game is between phases.
	/// </summary>
	public enum GameState {
		
		Idle			= 0,
		
		Ready			= 1,
		Walk			= 2,
		Battle			= 3,
	};

	private GameState _GameState;

	/// <summary>
	/// Indexed by _Way (0 to 3), so it needs at least four entries.
	/// </summary>
	public Vector3[] _ZoneRotation;
	/// <summary>
	/// Grid of zone centres: the first index moves along x, the second along z.
	/// </summary>
	private Vector3[,] _ZonePosition = new Vector3[3, 3];
	
	/// <summary>
	/// Grid cell [x, z] the heroes stand in or head to. It is -1 until SetZonePosition loads the
	/// saved cell, and it must stay within 0 to 2 because it indexes _ZonePosition.
	/// </summary>
	private int[] _NextPosition = {-1, -1};
	private int _Way;

	/// <summary>
	/// Starts at 0 and is incremented before each switch, so the first CheckPhase runs phase 1.
	/// </summary>
	private int _Phase;

	void Start() {

		// 화면
		SingleTon<PublicUIMgr>.Instance.Show();
		
		// 셋팅
		SetZonePosition();
		// SetZonePosition must run before SetHero, because heroes spawn at the grid cell it loads.
		SetEpisode();
		SetHero();

		CheckPhase();
	}
	
	#region GameFunction
	private void SetZonePosition() {
		for(int i = 0; i < 3; i++) {
			for(int j = 0; j < 3; j++) {
				// The centre cell (1,1) sits at the origin and cells are 9.2 apart, e.g. i=0, j=2
				// gives (-9.2, 0, 9.2).
				_ZonePosition[i, j] = new Vector3((i - 1) * 9.2F, 0F, (j - 1) * 9.2F);
			}
		}
		
		_NextPosition[0] = SingleTon<PrefsMgr>.Instance.GetPositionX();
		_NextPosition[1] = SingleTon<PrefsMgr>.Instance.GetPositionY();
	}
	private void SetNextPosition() {
		// The integer Random.Range excludes its upper bound, so _Way is 0 to 3: 0 means x-1, 1
		// means x+1, 2 means z+1, 3 means z-1. At a grid edge the step bounces the other way and
		// _Way is updated to match, e.g. x=0 with way 0 gives x=1 and way 1, so the camera faces
		// the real direction.
		_Way = Random.Range(0, 4);
		
		switch(_Way) {
			case 0:
				if(_NextPosition[0] == 0) {
					_NextPosition[0]++;
					_Way = 1;
				} else {
					_NextPosition[0]--;
				}
				break;
			case 1:
				if(_NextPosition[0] == 2) {
					_NextPosition[0]--;
					_Way = 0;
				} else {
					_NextPosition[0]++;
				}
				break;
			case 2:
				if(_NextPosition[1] == 2) {
					_NextPosition[1]--;
					_Way = 3;
				} else {
					_NextPosition[1]++;
				}
				break;
			case 3:
				if(_NextPosition[1] == 0) {
					_NextPosition[1]++;
					_Way = 2;
				} else {
					_NextPosition[1]--;
				}
				break;
		}

		// 카메라 회전
		if(Random.Range(0, 2) == 1) {
			// Half the time the camera is turned 90 degrees less around y than the zone's own
			// rotation.
			SingleTon<CameraMgr>.Instance.SetRotate(_ZoneRotation[_Way] - new Vector3(0F, 90F, 0F));
		} else {
			SingleTon<CameraMgr>.Instance.SetRotate(_ZoneRotation[_Way]);
		}
	}
	
	/// <summary>
	/// Loads the episode prefab by the index GetEpisode(false) returns and parents it under this
	/// object.
	/// </summary>
	private void SetEpisode() {
		
		// 프리팹 가져오기
		GameObject ObjEpisode = SingleTon<ResourceMgr>.Instance.GetPrefab("Episode", string.Empty, SingleTon<PlayerMgr>.Instance.GetEpisode(false));
		
		// 부모셋팅
		ObjEpisode.transform.parent = transform;
		ObjEpisode.transform.localScale = Vector3.one;
	}
	private void SetHero() {
		
		// 영웅 위치세팅
		SingleTon<UnitMgr>.Instance.SetHeroPosition();

		// 영웅 생성
		for(int i = 1; i <= SingleTon<TableMgr>.Instance.GetHeroSlot(); i++) {
			// Slots are numbered from 1. A negative hero index marks an empty slot, which is
			// skipped. Every hero spawns at the current grid cell.
			int _H_IDX = SingleTon<PlayerMgr>.Instance.GetHeroIDX(i);
			if(_H_IDX >= 0) {
				// 영웅 생성
				SingleTon<UnitMgr>.Instance.SetHero(i, _H_IDX, _ZonePosition[_NextPosition[0], _NextPosition[1]]);
			}
		}
	}
	private IEnumerator SetEnemy() {
		
		// 몬스터 위치세팅
		SingleTon<UnitMgr>.Instance.SetEnemyPosition();
		
		// 몬스터 생성
		for(int i = 0; i < SingleTon<TableMgr>.Instance.GetEpisodePhaseEnemyCnt(); i++) {
			
			// One enemy appears every 0.2 seconds. BattleStart is invoked 1 second after the last
			// one.
			yield return new WaitForSeconds(0.2F);
			
			// Phase 3 reads table row 0, phase 4 row 1, and so on.
			int _H_IDX = SingleTon<TableMgr>.Instance.GetEpisodePhaseEnemy(_Phase - 3, i);
			if(_H_IDX >= 0) {
				// 몬스터 생성
				SingleTon<UnitMgr>.Instance.SetEnemy(_H_IDX, _ZonePosition[_NextPosition[0], _NextPosition[1]]);
			}
		}
		
		// 전투 시작
		Invoke("BattleStart", 1F);
	}
	
	/// <summary>
	/// The current cell is saved before the next one is chosen, so a restart resumes from the cell
	/// already reached.
	/// </summary>
	private void MoveNext() {
		
		SingleTon<PrefsMgr>.Instance.SetPositionX(_NextPosition[0]);
		SingleTon<PrefsMgr>.Instance.SetPositionY(_NextPosition[1]);
		
		SetNextPosition();
		WalkStart();
	}
	private void Restart() {
		
		// 재시작
		SingleTon<SystemMgr>.Instance.MoveScene("Episode", false);
	}
	#endregion
	#region ScreenFunction
	public void CheckPhase() {
		
		// 페이즈 인크리먼트
		_Phase++;

		switch(_Phase) {
			case 1:
				
				// 스테이지 시작
				SingleTon<EpisodeUIMgr>.Instance._Blind.PlayForward();

				// 준비 시작
				ReadyStart();
				break;
			case 2:
				
				// 스테이지 화면 보여주기
				SingleTon<EpisodeUIMgr>.Instance._StageStart.PlayForward();

				// 이동 시작
				MoveNext();
				break;
			default:
				// Phase 3 + k is table-driven while k is below the phase count. For example, a
				// count of 2 gives phases 3 and 4, and phase 5 ends the episode.
				if(SingleTon<TableMgr>.Instance.GetEpisodePhaseCnt() > _Phase - 3) {
					// A move value of 0 starts a battle and 1 starts a walk.
					switch(SingleTon<TableMgr>.Instance.GetEpisodePhaseMove(_Phase - 3)) {
						case 0:
							
							// 전투 준비
							StartCoroutine(SetEnemy());
							break;
						case 1:
							
							// 이동 시작
							MoveNext();
							break;
					}
				} else {
					
					// 스테이지 종료
					SingleTon<EpisodeUIMgr>.Instance._Blind.PlayReverse();

					// 스테이지 인크리먼트
					SingleTon<PlayerMgr>.Instance.SetEpisode(1, true);

					// 재시작
					Invoke("Restart", 2F);
				}
				break;
		}	
	}
	#endregion
	#region StateFunction
	// 상태셋팅
	public void SetState(GameState _State) {
		_GameState = _State;
	}
	
	// 상태잡기
	public GameState GetState() {
		return _GameState;
	}
	
	/// <summary>
	/// Each check sets Idle before calling CheckPhase, so a finished state triggers the next phase
	/// only once.
	/// </summary>
	void FixedUpdate() {
		
		switch(_GameState) {
			case GameState.Ready:
				ReadyCheck();
				break;
			case GameState.Walk:
				WalkCheck();
				break;
			case GameState.Battle:
				BattleCheck();
				break;
		}
	}
	
	#region StateReady
	
	// 준비 시작
	public void ReadyStart() {
		
		// 상태 셋팅
		SetState(GameState.Ready);
		
		// 영웅 승리
		SingleTon<UnitMgr>.Instance.SetHeroReady();
	}
	
	// 준비 체크
	private void ReadyCheck() {
		
		// 영웅이 준비 끝나면
		if(SingleTon<UnitMgr>.Instance.CheckHeroIdle()) {
			
			// 상태 셋팅
			SetState(GameState.Idle);
			
			// 페이즈 체크
			CheckPhase();
		}
	}
	#endregion
	#region StateWalk
	
	// 이동 시작
	public void WalkStart() {
		
		// 상태 셋팅
		SetState(GameState.Walk);
		
		// 영웅 이동
		SingleTon<UnitMgr>.Instance.SetHeroPosition();
		// Hero positions are set before the walk starts toward the zone centre of the new grid
		// cell.
		SingleTon<UnitMgr>.Instance.SetHeroWalk(_ZonePosition[_NextPosition[0], _NextPosition[1]]);
	}
	
	// 이동 체크
	private void WalkCheck() {
		
		// 영웅이 이동 끝나면
		if(SingleTon<UnitMgr>.Instance.CheckHeroIdle()) {
			
			// 상태 셋팅
			SetState(GameState.Idle);
			
			// 페이즈 체크
			CheckPhase();
		}
	}
	#endregion
	#region StateBattle
	
	// 전투 시작
	public void BattleStart() {
		
		// 상태 셋팅
		SetState(GameState.Battle);
		
		// 몬스터 이동
		SingleTon<UnitMgr>.Instance.SetEnemyBattle();

		// 영웅 이동
		SingleTon<UnitMgr>.Instance.SetHeroBattle();
	}
	
	// 전투 체크
	private void BattleCheck() {
		
		// 영웅이 죽으면
		if(SingleTon<UnitMgr>.Instance.GetHeroCnt() <= 0) {
			
			// 상태 셋팅
			SetState(GameState.Idle);
			
			// 스테이지 종료
			SingleTon<EpisodeUIMgr>.Instance._Blind.PlayReverse();
			
			// 재시작
			Invoke("Restart", 2F);
		}
		// 몬스터 마릿수가 0이고 && 영웅이 Idle(모션종료)이면
		else if(SingleTon<UnitMgr>.Instance.GetEnemyCnt() <= 0 && SingleTon<UnitMgr>.Instance.CheckHeroIdle()) {
			
			// 상태 셋팅
			SetState(GameState.Idle);
			
			// 페이즈 체크
			CheckPhase();
		}
	}
	
	// 영웅의 공격력 구하기
	public int GetHeroAttack(int _H_IDX) {
		// Attack is the base value plus the episode number times the per-episode increase, e.g.
		// base 10, increase 2, episode 5 gives 20.
		return SingleTon<TableMgr>.Instance.GetHeroAttack(_H_IDX) + (SingleTon<PlayerMgr>.Instance.GetEpisode(true) * SingleTon<TableMgr>.Instance.GetHeroAttackUP(_H_IDX));
	}
	
	// 영웅의 방어력 구하기
	public int GetHeroDefence(int _H_IDX) {
		// Same formula applied to defence.
		return SingleTon<TableMgr>.Instance.GetHeroDefence(_H_IDX) + (SingleTon<PlayerMgr>.Instance.GetEpisode(true) * SingleTon<TableMgr>.Instance.GetHeroDefenceUP(_H_IDX));
	}
	
	// 영웅의 체력 구하기
	public int GetHeroHP(int _H_IDX) {
		// Same formula applied to HP.
		return SingleTon<TableMgr>.Instance.GetHeroHP(_H_IDX) + (SingleTon<PlayerMgr>.Instance.GetEpisode(true) * SingleTon<TableMgr>.Instance.GetHeroHPUP(_H_IDX));
	}
	#endregion
	#endregion
}
