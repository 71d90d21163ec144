/*
 * Base unit: SetState records the state and crossfades to its animation. Walk, Find and Dead also
 * stop any Find or Attack coroutine. ReadyStart plays Win and returns to Idle after the clip's
 * length. WalkStart re-checks the distance every frame until the unit is within 0.1 of its
 * destination, then idles. _Animation must be assigned before any state call.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class Unit : MonoBehaviour {
	
	public enum NPCState {
		
		Idle		= 0,
		
		Ready		= 1,
		Walk		= 2,
		Find		= 3,
		Attack		= 4,
		Dead		= 5,
	};
	
	private NPCState _NPCState;
	
	/// <summary>
	/// It may be disabled, so calls that move the agent check enabled first.
	/// </summary>
	public NavMeshAgent _Agent;
	protected Animation _Animation;

	protected int _HP;
	protected float _Distance;
	private string _Motion;

	#region StateFunction
	// 상태셋팅
	protected void SetState(NPCState _State) {

		_NPCState = _State;

		switch(_NPCState) {
			case NPCState.Idle:
				SetMotion("Idle");
				break;
			case NPCState.Ready:
				SetMotion("Win");
				break;
			case NPCState.Walk:
				BattleStop();
				SetMotion("Run");
				break;
			case NPCState.Find:
				BattleStop();
				SetMotion("Run");
				break;
			case NPCState.Attack:
				SetMotion("Attack");
				break;
			case NPCState.Dead:
				BattleStop();
				SetMotion("Dead");
				break;
		}
	}
	
	// 상태잡기
	public NPCState GetState() {
		return _NPCState;
	}
	
	// 모션셋팅
	protected void SetMotion(string _Motion) {
		this._Motion = _Motion;
		_Animation.CrossFade(_Motion);
	}
	#endregion
	#region IdleFunction
	
	// 대기
	public void IdleStart() {
		
		// Setting the destination to the current position halts the agent.
		_Agent.SetDestination(this.transform.position);
		
		// 상태 셋팅
		SetState(NPCState.Idle);
	}
	#endregion
	#region ReadyFunction
	
	// 준비 시작
	public void ReadyStart() {
		
		// 상태 셋팅
		SetState(NPCState.Ready);
		// The Ready coroutine waits for the Win clip's length, so the clip must exist.
		StartCoroutine("Ready");
	}
	
	// 준비 코루틴
	IEnumerator Ready() {
		
		// 시간이 지나면
		yield return new WaitForSeconds(_Animation.GetClip("Win").length);
		
		// 준비 끝
		ReadyEnd();
	}
	
	// 준비 끝
	private void ReadyEnd() {
		IdleStart();
	}
	#endregion
	#region WalkFunction
	
	// 이동 시작
	public void WalkStart(Vector3 _Destination) {
		
		// 목적지 설정
		if(_Agent.enabled) {
			// The destination is only set while the agent is enabled, but the state and Walk
			// coroutine start either way.
			_Agent.SetDestination(_Destination);
		}
		
		// 상태 셋팅
		SetState(NPCState.Walk);
		StartCoroutine("Walk");
	}
	
	// 이동 코루틴
	IEnumerator Walk() {
		
		// 현재 위치와 목적지 거리 구함
		_Distance = Vector3.Distance(transform.position, _Agent.destination);

		// 목적지까지 거리가 > 0.1
		if(_Distance > 0.1F) {
			yield return null;
			// A fresh Walk coroutine is started each frame to repeat the distance check, instead
			// of looping inside one.
			StartCoroutine("Walk");
		}
		// 목적지에 도착했으면
		else {
			// 이동 종료
			WalkEnd();
		}
	}
	
	// 이동 종료
	private void WalkEnd() {
		IdleStart();
	}
	#endregion
	#region BattleFunction
	private void BattleStop() {
		// Stopping by name only affects coroutines started by the same string, matching the
		// StartCoroutine("Find") and StartCoroutine("Attack") calls.
		StopCoroutine("Find");
		StopCoroutine("Attack");
	}
	#endregion
}
