/*
 * Singleton that owns the hero and enemy units in battle. SetHero and SetEnemy spawn a prefab
 * under this object at the given center plus an offset drawn without replacement from a pool, so
 * SetHeroPosition or SetEnemyPosition must refill the pool first. The group methods start ready,
 * walk and battle states on every unit, FindHero and FindEnemy pick the nearest opponent, and
 * Skill deals repeated damage to all enemies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnitMgr : SingleTon<UnitMgr>
{
	List<UnitBase0> _HeroList = new List<UnitBase0>();
	List<UnitBase1> _EnemyList = new List<UnitBase1>();

	public int GetHeroCnt()
	{
		return(_HeroList.Count);
	}

	/// <summary>
	/// Throws on an empty list; after FindHero sorts the list this is the hero nearest the last
	/// enemy searched for.
	/// </summary>
	public UnitBase0 GetHero()
	{
		return(_HeroList[0]);
	}

	public UnitBase0 GetHero(int _H_IDX)
	{
		// Returns null when no hero has that index.
		return(_HeroList.Find(x => x._H_IDX == _H_IDX));
	}

	public void SetHero(int _H_Slot, int _H_IDX, Vector3 _Position)
	{
		GameObject _Unit = SingleTon<ResourceMgr>.Instance.GetPrefab("UnitBase", string.Empty, 0);
		_Unit.transform.parent = transform;
		_Unit.transform.localScale = Vector3.one;
		_Unit.transform.localPosition = _Position + GetHeroPosition();
		UnitBase0 _UnitBase = _Unit.GetComponent<UnitBase0>();
		_UnitBase.SetHero(_H_Slot, _H_IDX);
		_HeroList.Add(_UnitBase);
	}

	public bool CheckHeroIdle()
	{
		// Also true for an empty list.
		for(int i=0; i<_HeroList.Count; i++)
			if(_HeroList[i].GetState() != Unit.NPCState.Idle)
			{
				return(false);
			}
		return(true);
	}

	public void SetHeroReady()
	{
		for(int i=0; i<_HeroList.Count; i++)
		{
			_HeroList[i].ReadyStart();
		}
	}

	public void SetHeroWalk(Vector3 _Position)
	{
		for(int i=0; i<_HeroList.Count; i++)
		{
			// Each hero draws a new offset, so the pool must hold at least as many entries as
			// there are heroes.
			_HeroList[i].WalkStart(_Position + GetHeroPosition());
		}
	}

	public void SetHeroBattle()
	{
		for(int i=0; i<_HeroList.Count; i++)
		{
			_HeroList[i].BattleStart();
		}
	}

	public class HeroListCompare : IComparer<UnitBase0>
	{
		public UnitBase1 _Enemy;
		public int Compare(UnitBase0 x, UnitBase0 y)
		{
			return(Vector3.Distance(x.transform.position, _Enemy.transform.position).CompareTo(Vector3.Distance(y.transform.position, _Enemy.transform.position)));
		}
	}

	public UnitBase0 FindHero(UnitBase1 _Enemy)
	{
		HeroListCompare _Compare = new HeroListCompare();
		_Compare._Enemy = _Enemy;
		// Sorting reorders _HeroList itself, which changes what GetHero() and later loops see.
		_HeroList.Sort(_Compare);
		if(_HeroList.Count > 0)		return(_HeroList[0]);
		return(null);
	}

	public void RemoveHero(UnitBase0 _Hero)
	{
		_HeroList.Remove(_Hero);
	}

	public int GetEnemyCnt()
	{
		return(_EnemyList.Count);
	}

	public void SetEnemy(int _H_IDX, Vector3 _Position)
	{
		GameObject _Unit = SingleTon<ResourceMgr>.Instance.GetPrefab("UnitBase", string.Empty, 1);
		_Unit.transform.parent = transform;
		_Unit.transform.localScale = Vector3.one;
		_Unit.transform.localPosition = _Position + GetEnemyPosition();
		// Turns the enemy to face _Position, the center it was offset from.
		_Unit.transform.LookAt(_Position);
		UnitBase1 _UnitBase = _Unit.GetComponent<UnitBase1>();
		_UnitBase.SetHero(_H_IDX);
		_EnemyList.Add(_UnitBase);
	}

	public void SetEnemyBattle()
	{
		for(int i=0; i<_EnemyList.Count; i++)
		{
			_EnemyList[i].BattleStart();
		}
	}

	public class EnemyListCompare : IComparer<UnitBase1>
	{
		public UnitBase0 _Hero;
		public int Compare(UnitBase1 x, UnitBase1 y)
		{
			return(Vector3.Distance(x.transform.position, _Hero.transform.position).CompareTo(Vector3.Distance(y.transform.position, _Hero.transform.position)));
		}
	}

	public UnitBase1 FindEnemy(UnitBase0 _Hero)
	{
		EnemyListCompare _Compare = new EnemyListCompare();
		_Compare._Hero = _Hero;
		_EnemyList.Sort(_Compare);
		if(_EnemyList.Count > 0)	return(_EnemyList[0]);
		return(null);
	}

	public void RemoveEnemy(UnitBase1 _Enemy)
	{
		_EnemyList.Remove(_Enemy);
	}

	public void Skill()
	{
		// Stopping first restarts the damage waves instead of running two at once.
		StopCoroutine("SkillDamage");
		StartCoroutine("SkillDamage");
	}

	IEnumerator SkillDamage()
	{
		// Three waves 0.2 s apart, each dealing player level × 10 to every enemy; at level 5 that
		// is 50 per wave, 150 in all.
		for(int i=0; i<3; i++)
		{
			// From the end, so an enemy that dies and leaves the list does not shift the next one past the hit
			for(int j=_EnemyList.Count-1; j>=0; j--)
			{
				_EnemyList[j].SetDamage(SingleTon<PlayerMgr>.Instance.GetLV() * 10, false);
			}
			yield return new WaitForSeconds(0.2f);
		}
	}

	List<Vector3> _HeroPosition = new List<Vector3>();
	public void SetHeroPosition()
	{
		_HeroPosition.Clear();
		_HeroPosition.Add(new Vector3(-0.3f, 0, -0.3f));
		_HeroPosition.Add(new Vector3(0.3f, 0, 0.3f));
		_HeroPosition.Add(new Vector3(-0.3f, 0, 0.3f));
		_HeroPosition.Add(new Vector3(0.3f, 0, -0.3f));
	}

	Vector3 GetHeroPosition()
	{
		// With an empty pool Random.Range(0, 0) returns 0 and the lookup throws, so one refill
		// covers at most four heroes or eight enemies.
		int _Random = Random.Range(0, _HeroPosition.Count);
		Vector3 _Vector = _HeroPosition[_Random];
		_HeroPosition.RemoveAt(_Random);
		return(_Vector);
	}

	List<Vector3> _EnemyPosition = new List<Vector3>();
	public void SetEnemyPosition()
	{
		_EnemyPosition.Clear();
		_EnemyPosition.Add(new Vector3(0, 0, -1.5f));
		_EnemyPosition.Add(new Vector3(0, 0, 1.5f));
		_EnemyPosition.Add(new Vector3(-1.5f, 0, 0));
		_EnemyPosition.Add(new Vector3(1.5f, 0, 0));
		_EnemyPosition.Add(new Vector3(-1, 0, -1));
		_EnemyPosition.Add(new Vector3(1, 0, -1));
		_EnemyPosition.Add(new Vector3(1, 0, 1));
		_EnemyPosition.Add(new Vector3(-1, 0, 1));
	}

	Vector3 GetEnemyPosition()
	{
		int _Random = Random.Range(0, _EnemyPosition.Count);
		Vector3 _Vector = _EnemyPosition[_Random];
		_EnemyPosition.RemoveAt(_Random);
		return(_Vector);
	}
}
