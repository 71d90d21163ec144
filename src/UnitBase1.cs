using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy unit. It reads its stats from EpisodeMgr, so they grow with the episode number.
/// </summary>
public class UnitBase1 : Unit {

	private int _H_IDX;
	private UnitBase0 _Hero; // 공격할 대상

	private void BattleEnd() {
		
		// 전투 종료
		IdleStart();
	}

	#region SetFunction
	
	// 몬스터 셋팅
	public void SetHero(int _H_IDX) {

		this._H_IDX = _H_IDX;
		
		// NavMesh 사용
		_Agent.enabled = true;
		
		// 몸 붙이기
		GameObject _Character = SingleTon<ResourceMgr>.Instance.GetPrefab("Hero", string.Empty, _H_IDX);
		_Character.transform.parent = transform;
		_Character.transform.localScale = Vector3.one;
		_Character.transform.localPosition = Vector3.zero;
		_Character.transform.localEulerAngles = Vector3.zero;
		
		// 모션 셋팅
		_Animation = _Character.GetComponent<Animation>();

		// 상태 셋팅
		SetState();
	}
	
	private void SetState() {
		
		// 체력 셋팅
		_HP = SingleTon<EpisodeMgr>.Instance.GetHeroHP(_H_IDX);
	}
	#endregion
	#region BattleFunction
	
	// 전투 시작
	public void BattleStart() {
		
		// 지금 공격한다면
		if(AttackCheck()) {
			AttackStart();
		}
		// 공격할 수 없다면
		else {
			// 타겟 찾기
			FindStart();
		}
	}
	#endregion
	#region FindFunction
	
	// 타겟 찾기
	public void FindStart() {
		
		// 상태 셋팅
		SetState(NPCState.Find);
		
		// 타겟 찾기
		_Hero = SingleTon<UnitMgr>.Instance.FindHero(this);
		
		// 타겟을 찾았으면
		if(_Hero != null) {
			
			// A target already marked Dead gets no Find coroutine, and the enemy stays in the Find
			// state.
			if(_Hero.GetState() == NPCState.Dead) {
				print(_Hero);
			} else {
				StartCoroutine("Find");
			}
		}
		// 타겟을 못찾았으면
		else {
			BattleEnd();
		}
	}
	
	private IEnumerator Find() {

		// 타겟이 없거나 죽었으면
		if(_Hero == null || _Hero.GetState() == NPCState.Dead) {
			FindStart();
		} else {
			// 현재 위치와 목적지 거리 구함
			_Distance = Vector3.Distance(transform.position, _Hero.transform.position);
			
			// 공격범위 밖이면
			if(_Distance > SingleTon<TableMgr>.Instance.GetHeroRange(_H_IDX)) {
				// 타겟 옷쪽으로 이동
				_Agent.destination = _Hero.transform.position;
				
				// 지속
				yield return null;
				// Chases the hero by updating the destination every frame until the hero is within
				// this enemy's range.
				StartCoroutine("Find");
			}
			// 공격범위 안이면
			else {
				// 타겟 찾기 끝
				FindEnd();
			}
		}
	}
	
	// 타겟 찾기 끝
	private void FindEnd() {
		BattleStart();
	}
	#endregion
	#region AttackFunction
	
	// 타겟이 가능한가?
	protected bool AttackCheck() {
		
		// 타겟의 체력이 0보다 크면
		if(_Hero != null && _Hero.GetState() != NPCState.Dead) {
			return true;
		}
		return false;
	}

	// 공격 시작
	protected void AttackStart() {
		
		// 현재 위치와 목적지 거리 구함
		_Distance = Vector3.Distance(transform.position, _Hero.transform.position);
		
		// 공격범위 안이면
		if(_Distance <= SingleTon<TableMgr>.Instance.GetHeroRange(_H_IDX)) {
			
			// 타겟을 바라 봄
			transform.LookAt(_Hero.transform);
			
			// 목적지 설정
			_Agent.destination = transform.position;
			
			// 상태 셋팅
			SetState(NPCState.Attack);
			StartCoroutine("Attack");
		}
		// 공격범위 밖이면
		else {
			StartCoroutine("Find");
		}
	}
	
	private IEnumerator Attack() {
		
		// 타겟 타격 시간
		float _HitTime = _Animation.GetClip("Attack").length * 0.3F;
		
		// Damage lands 30% of the way into the attack clip.
		yield return new WaitForSeconds(_HitTime);
		
		// 타겟에게 공격을 가함
		AttackDamage();

		// 타겟 타격 후에 시간
		yield return new WaitForSeconds(_Animation.GetClip("Attack").length - _HitTime);

		// 공격 종료
		AttackEnd();
	}
	
	private void AttackDamage() {
		
		// 타겟의 체력이 0보다 크면
		if(_Hero != null && _Hero.GetState() != NPCState.Dead) {

			// 현재 위치와 목적지 거리 구함
			_Distance = Vector3.Distance(transform.position, _Hero.transform.position);
			
			// 공격범위 안이면
			if(_Distance <= SingleTon<TableMgr>.Instance.GetHeroRange(_H_IDX)) {
				// 타겟에세 데미지 전달
				_Hero.SetDamage(SingleTon<EpisodeMgr>.Instance.GetHeroAttack(_H_IDX));
			}
		}
	}
	
	// 다음 공격
	private void AttackEnd() {
		BattleStart();
	}
	#endregion
	#region DamageFunction
	
	// 피 닳기
	public void SetDamage(int _Damage, bool _Sound = true) {
		
		// 타격음
		if(_Sound) {
			SingleTon<SystemMgr>.Instance._FX[1].Play();
		}
		
		// 체력이 0보다 크면
		if(_HP > 0) {
			
			// 데미지 계산
			int _CurrentDamge = Mathf.Clamp(_Damage - SingleTon<EpisodeMgr>.Instance.GetHeroDefence(_H_IDX), 1, _HP);
			
			// 체력 닳기
			_HP -= _CurrentDamge;
			
			// 이펙트 생성
			SingleTon<EffectMgr>.Instance.CreateHitEffect(transform);
			
			// 이펙트 생성
			SingleTon<EffectMgr>.Instance.CreateDamageEffect(transform, _CurrentDamge.ToString(), new Color(0F, 0.4F, 1F));
			
			// 체력이 0이 되면
			if(_HP <= 0) {
				// 사망
				DeadStart();
			}
		}
	}
	#endregion
	#region DeadFunction
	
	// 사망
	public void DeadStart() {
		
		// NavMesh 종료
		_Agent.enabled = false;
		
		// 상태 셋팅
		SetState(NPCState.Dead);
		
		// 몬스터 마릿수 체크
		SingleTon<UnitMgr>.Instance.RemoveEnemy(this);
		
		// 경험치 획득
		SingleTon<PlayerMgr>.Instance.ADDEXP(SingleTon<TableMgr>.Instance.GetHeroEXP(_H_IDX));
		
		// 보석 획득
		SingleTon<PlayerMgr>.Instance.SetItem(1, 1 + (int)(SingleTon<PlayerMgr>.Instance.GetRebirth() / 10F), true);
		
		// 시간이 지나면
		Invoke("Dead", 2.0F);
	}
	
	void Dead() {
		
		// 지우기
		Destroy(gameObject);
	}
	#endregion
}
