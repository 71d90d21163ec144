/*
 * Pools three kinds of visual effect (hit particles, skill particles and damage text), each with a
 * list of effects in play and a list of idle ones. A Create call reuses the first idle effect, or
 * adds one fetched from ResourceMgr when none is idle. It then places the effect at the target,
 * activates it, calls its Set, and moves it to the in-play list. A Remove call deactivates an
 * effect and appends it to the idle list for later reuse. HitEffect and SkillEffect call their
 * Remove themselves once their particles stop.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectMgr : SingleTon<EffectMgr> {

	/// <summary>
	/// Hit-effect pool: this list holds effects currently playing, the next holds idle ones waiting
	/// to be reused.
	/// </summary>
	private List<HitEffect> _EnabledHitEffect = new List<HitEffect>();
	private List<HitEffect> _DisabledHitEffect = new List<HitEffect>();
	
	private List<SkillEffect> _EnabledSkillEffect = new List<SkillEffect>();
	private List<SkillEffect> _DisabledSkillEffect = new List<SkillEffect>();
	
	private List<DamageEffect> _EnabledDamageEffect = new List<DamageEffect>();
	private List<DamageEffect> _DisabledDamageEffect = new List<DamageEffect>();

	/// <summary>
	/// The pool only grows when no idle effect is left, so its size ends up equal to the most hits
	/// shown at once. The effect is offset from the target by a random amount of up to 0.15 on each
	/// axis, so repeated hits on one unit do not overlap exactly.
	/// </summary>
	public void CreateHitEffect(Transform _Target) {
		
		// 마지막 이펙트 체크
		if(_DisabledHitEffect.Count == 0) {
			
			// 프리팹 가져오기
			GameObject ObjEffect = SingleTon<ResourceMgr>.Instance.GetPrefab("Effect", "Hit", 0);

			// 부모셋팅
			if(ObjEffect != null) {
				// Assigning a parent keeps the world scale, so the local scale is reset afterwards
				// to give the effect the manager's scale.
				ObjEffect.transform.parent = transform;
				ObjEffect.transform.localScale = Vector3.one;
				
				// 이펙트 리스트에 추가
				_DisabledHitEffect.Add(ObjEffect.GetComponent<HitEffect>());
			}
		}

		// 위치셋팅
		_DisabledHitEffect[0].transform.position = _Target.position + new Vector3(Random.Range(-0.15F, 0.15F), Random.Range(-0.15F, 0.15F), Random.Range(-0.15F, 0.15F));
		
		// 활성화
		_DisabledHitEffect[0].gameObject.SetActive(true);

		// 셋팅
		_DisabledHitEffect[0].Set();
		
		// 이펙트 리스트 셋팅
		_EnabledHitEffect.Add(_DisabledHitEffect[0]);
		// It is removed only after being added to the in-play list, because index 0 is read up to
		// this point.
		_DisabledHitEffect.RemoveAt(0);
	}
	/// <summary>
	/// Removes the effect from the in-play list, then deactivates it and appends it to the idle end
	/// of the pool, where a later Create picks it up once earlier idle entries are used.
	/// </summary>
	public void RemoveHitEffect(HitEffect _Effect) {

		// 비활성화
		_EnabledHitEffect.Remove(_Effect);
		_Effect.gameObject.SetActive(false);
		_DisabledHitEffect.Add(_Effect);
	}
	
	/// <summary>
	/// Works like CreateHitEffect, but uses the skill prefab and pool.
	/// </summary>
	public void CreateSkillEffect(Transform _Target) {
		
		// 마지막 이펙트 체크
		if(_DisabledSkillEffect.Count == 0) {
			
			// 프리팹 가져오기
			GameObject ObjEffect = SingleTon<ResourceMgr>.Instance.GetPrefab("Effect", "Skill", 0);

			// 부모셋팅
			if(ObjEffect != null) {
				ObjEffect.transform.parent = transform;
				ObjEffect.transform.localScale = Vector3.one;
				
				// 이펙트 리스트에 추가
				_DisabledSkillEffect.Add(ObjEffect.GetComponent<SkillEffect>());
			}
		}

		// 위치셋팅
		_DisabledSkillEffect[0].transform.position = _Target.position + new Vector3(Random.Range(-0.15F, 0.15F), Random.Range(-0.15F, 0.15F), Random.Range(-0.15F, 0.15F));
		
		// 활성화
		_DisabledSkillEffect[0].gameObject.SetActive(true);

		// 셋팅
		_DisabledSkillEffect[0].Set();
		
		// 이펙트 리스트 셋팅
		_EnabledSkillEffect.Add(_DisabledSkillEffect[0]);
		_DisabledSkillEffect.RemoveAt(0);
	}
	public void RemoveSkillEffect(SkillEffect _Effect) {

		// 비활성화
		_EnabledSkillEffect.Remove(_Effect);
		_Effect.gameObject.SetActive(false);
		_DisabledSkillEffect.Add(_Effect);
	}
	
	/// <summary>
	/// Damage text is placed 0.35 above the target with no random jitter, and Set receives the
	/// number text and its colour.
	/// </summary>
	public void CreateDamageEffect(Transform _Target, string _Text, Color _Color) {
		
		// 마지막 이펙트 체크
		if(_DisabledDamageEffect.Count == 0) {
			
			// 프리팹 가져오기
			GameObject ObjEffect = SingleTon<ResourceMgr>.Instance.GetPrefab("Effect", "Damage", 0);

			// 부모셋팅
			ObjEffect.transform.parent = transform;
			ObjEffect.transform.localScale = Vector3.one;
			
			// 이펙트 리스트에 추가
			_DisabledDamageEffect.Add(ObjEffect.GetComponent<DamageEffect>());
		}

		// 위치셋팅
		_DisabledDamageEffect[0].transform.position = _Target.position + new Vector3(0F, 0.35F, 0F);
		
		// 활성화
		_DisabledDamageEffect[0].gameObject.SetActive(true);

		// 셋팅
		_DisabledDamageEffect[0].Set(_Text, _Color);
		
		// 이펙트 리스트 셋팅
		_EnabledDamageEffect.Add(_DisabledDamageEffect[0]);
		// The effect moves from the idle pool to the in-play list, as in the other pools.
		_DisabledDamageEffect.RemoveAt(0);
	}
	/// <summary>
	/// Returns a damage-text effect to its pool by deactivating it and appending it to the idle
	/// list.
	/// </summary>
	public void RemoveDamageEffect(DamageEffect _Effect) {

		// 비활성화
		_EnabledDamageEffect.Remove(_Effect);
		_Effect.gameObject.SetActive(false);
		_DisabledDamageEffect.Add(_Effect);
	}
}
