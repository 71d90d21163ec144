/*
 * Returns itself to EffectMgr's hit pool once the particle system that Set started has stopped.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour {
	
	public int _Num;
	public ParticleSystem _ParticleSystem;

	void Update() {
		
		// 이펙트가 종료되면
		if(_ParticleSystem.isStopped) {

			// 이펙트 제거
			SingleTon<EffectMgr>.Instance.RemoveHitEffect(this);
		}
	}
	
	// 셋팅
	public void Set() {
		
		// 재생
		_ParticleSystem.Play();
	}
}
