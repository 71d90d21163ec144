using UnityEngine;
using System.Collections;

/// <summary>
/// Hero unit. _H_Slot is its UI slot numbered from 1, and its stats come from PlayerMgr.
/// </summary>
public class UnitBase0 : Unit {

	public int _H_IDX;
	private int _H_Slot;
	private UnitBase1 _Enemy; // 공격할 대상

	private void BattleEnd() {
		
		// 전투 종료
		IdleStart();
	}

	#region SetFunction
	
	// 영웅 셋팅
	public void SetHero(int _H_Slot, int _H_IDX) {

		this._H_Slot = _H_Slot;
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
		_HP = SingleTon<PlayerMgr>.Instance.GetHeroHP(_H_IDX);
	}
	#endregion
	#region BattleFunction
	
	// 전투 시작
	public void BattleStart() {
		
		// 지금 공격한다면
		if(AttackCheck()) {
			// The unit keeps its current target while it is alive and only searches for a new one
			// after the target dies.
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
		
		// 적 찾기
		_Enemy = SingleTon<UnitMgr>.Instance.FindEnemy(this);
		
		// 적을 찾았으면
		if(_Enemy != null) {
			StartCoroutine("Find");
		}
		// 적를 못찾았으면
		else {
			// With no enemy left, the hero goes idle, which lets EpisodeMgr end the battle.
			BattleEnd();
		}
	}
	
	private IEnumerator Find() {

		// 적이 없거나 죽었으면
		if(_Enemy == null || _Enemy.GetState() == NPCState.Dead) {
			FindStart();
		} else {
			// 현재 위치와 목적지 거리 구함
			_Distance = Vector3.Distance(transform.position, _Enemy.transform.position);
			
			// 공격범위 밖이면
			if(_Distance > SingleTon<TableMgr>.Instance.GetHeroRange(_H_IDX)) {
				// 적 쪽으로 이동
				_Agent.destination = _Enemy.transform.position;
				
				// 지속
				yield return null;
				// Chases the enemy by updating the destination every frame until the enemy is
				// within the hero's range.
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
		if(_Enemy != null && _Enemy.GetState() != NPCState.Dead) {
			return true;
		}
		return false;
	}

	// 공격 시작
	protected void AttackStart() {
		
		// 현재 위치와 목적지 거리 구함
		_Distance = Vector3.Distance(transform.position, _Enemy.transform.position);
		
		// 공격범위 안이면
		if(_Distance <= SingleTon<TableMgr>.Instance.GetHeroRange(_H_IDX)) {
			
			// 몬스터를 바라 봄
			transform.LookAt(_Enemy.transform);
			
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
		
		// 몬스터 타격 시간
		float _HitTime = _Animation.GetClip("Attack").length * 0.3F;
		
		// Damage lands 30% of the way into the attack clip, and the rest of the clip plays before
		// the next attack.
		yield return new WaitForSeconds(_HitTime);

		// 몬스터에게 공격을 가함
		AttackDamage();

		// 몬스터 타격 시간 후에 시간
		yield return new WaitForSeconds(_Animation.GetClip("Attack").length - _HitTime);

		// 공격 종료
		AttackEnd();
	}
	
	private void AttackDamage() {
		
		// 타겟의 체력이 0보다 크면
		if(_Enemy != null && _Enemy.GetState() != NPCState.Dead) {

			// 현재 위치와 목적지 거리 구함
			_Distance = Vector3.Distance(transform.position, _Enemy.transform.position);
			
			// 공격범위 안이면
			if(_Distance <= SingleTon<TableMgr>.Instance.GetHeroRange(_H_IDX)) {
				
				// 몬스터에세 데미지 전달
				_Enemy.SetDamage(SingleTon<PlayerMgr>.Instance.GetHeroAttack(_H_IDX));
				
				// Restarting the coroutine cancels any bonus hits still pending from the previous
				// strike.
				StopCoroutine("BonusAttack");
				StartCoroutine("BonusAttack");
			}
		}
	}
	
	private IEnumerator BonusAttack() {
		
		// 보너스 공격 추가 횟수 만큼
		for(int i = 0; i < SingleTon<PlayerMgr>.Instance.GetAttributeValue(0, 0); i++) {
			
			// 몬스터 타격 시간
			yield return new WaitForSeconds(0.1F);
			
			// Bonus hits deal half the attack without a sound and do not check range or whether
			// the enemy is dead. Once the enemy's HP is 0, SetDamage does nothing.
			if(_Enemy != null) {
				// 몬스터에세 데미지 전달
				_Enemy.SetDamage(SingleTon<PlayerMgr>.Instance.GetHeroAttack(_H_IDX) / 2, false);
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
	public void SetDamage(int _Damage) {
		
		// 타격음
		SingleTon<SystemMgr>.Instance._FX[1].Play();
		
		// 체력이 0보다 크면
		if(_HP > 0) {
			
			// 데미지 계산
			int _CurrentDamge = Mathf.Clamp(_Damage - SingleTon<PlayerMgr>.Instance.GetHeroDefence(_H_IDX), 1, _HP);
			
			// 체력 닳기
			_HP -= _CurrentDamge;
			
			// 버튼 슬라이더 셋팅
			SingleTon<EpisodeUIMgr>.Instance._BtnHero[_H_Slot - 1].SetHP((float)_HP / SingleTon<PlayerMgr>.Instance.GetHeroHP(_H_IDX));
			
			// 이펙트 생성
			SingleTon<EffectMgr>.Instance.CreateHitEffect(transform);
			
			// 이펙트 생성
			SingleTon<EffectMgr>.Instance.CreateDamageEffect(transform, _CurrentDamge.ToString(), new Color(1F, 0.16470589F, 0F));
			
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
		
		// 영웅 마릿수 체크
		SingleTon<UnitMgr>.Instance.RemoveHero(this);
		
		// 시간이 지나면
		Invoke("Dead", 2.0F);
	}
	
	/// <summary>
	/// Runs 2 seconds after death so the death animation can play before the object is removed.
	/// </summary>
	void Dead() {
		
		// 지우기
		Destroy(gameObject);
	}
	#endregion
}
