/*
 * One row per hero in the hero list, with _Num as the hero index. SetScreen shows stats and the
 * shard count against the 30 needed, and switches the portrait to the second SystemMgr shader
 * while the hero's level is 0. Click_Get turns 30 shards into the hero at level 1; Click_Change
 * puts an owned, unplaced hero into the slot HeroListMgr was opened for.
 */
using UnityEngine;

public class HeroListItem : DynamicScrollItem
{
	public UILabel [] _Label;
	public UITexture [] _Texture;
	public GameObject _ObjLV;

	public override void SetScreen()
	{
		_Label[0].text = SingleTon<TableMgr>.Instance.GetHeroName(_Label[0], _Num);
		_Label[1].text = string.Format("{0}", SingleTon<PlayerMgr>.Instance.GetHeroLV(_Num));
		_Label[2].text = string.Format("{0} : {1}", SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], 305), SingleTon<PlayerMgr>.Instance.GetHeroAttack(_Num));
		_Label[3].text = string.Format("{0} : {1}", SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 306), SingleTon<PlayerMgr>.Instance.GetHeroDefence(_Num));
		_Label[4].text = string.Format("{0} : {1}", SingleTon<TableMgr>.Instance.GetLanguage(_Label[4], 307), SingleTon<PlayerMgr>.Instance.GetHeroHP(_Num));
		_Label[5].text = string.Format("{0}/30", SingleTon<PlayerMgr>.Instance.GetItem(SingleTon<TableMgr>.Instance.GetHeroItem(_Num)));
		_Label[6].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[6], 369);
		_Texture[0].mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Hero", _Num);
		_Texture[1].mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Item", SingleTon<TableMgr>.Instance.GetHeroItem(_Num));
		if(SingleTon<PlayerMgr>.Instance.GetHeroLV(_Num) > 0)
		{
			_Texture[0].shader = SingleTon<SystemMgr>.Instance._Shader[0];
			_ObjLV.SetActive(true);
		}
		else
		{
			_Texture[0].shader = SingleTon<SystemMgr>.Instance._Shader[1];
			_ObjLV.SetActive(false);
		}
	}

	/// <summary>
	/// 교체하기 누르기
	/// </summary>
	public void Click_Change()
	{
		// Slot 0 means the hero is not placed; heroes already in a slot or not yet owned cannot be
		// chosen.
		if(SingleTon<PlayerMgr>.Instance.GetHeroSlot(_Num) == 0 && SingleTon<PlayerMgr>.Instance.GetHeroLV(_Num) > 0)
		{
			int _IDX = SingleTon<PlayerMgr>.Instance.GetHeroIDX(SingleTon<HeroListMgr>.Instance.GetSelectedSlot());
			// Whoever held the target slot is moved back to slot 0 first, so the slot never holds
			// two heroes.
			if(_IDX >= 0)	SingleTon<PlayerMgr>.Instance.SetHeroSlot(_IDX, 0);
			SingleTon<PlayerMgr>.Instance.SetHeroSlot(_Num, SingleTon<HeroListMgr>.Instance.GetSelectedSlot());
			// Reloads the Episode scene, reopens the hero panel through PublicUIMgr and closes
			// this list, in that order.
			SingleTon<SystemMgr>.Instance.MoveScene("Episode");
			SingleTon<PublicUIMgr>.Instance.Click_Hero();
			SingleTon<HeroListMgr>.Instance.Click_Close();
		}
	}

	/// <summary>
	/// 획득하기 누르기
	/// </summary>
	public void Click_Get()
	{
		int _Item = SingleTon<TableMgr>.Instance.GetHeroItem(_Num);
		if(SingleTon<PlayerMgr>.Instance.GetHeroLV(_Num) == 0 && SingleTon<PlayerMgr>.Instance.GetItem(_Item) >= 30)
		{
			SingleTon<PlayerMgr>.Instance.SetItem(_Item, -30);
			SingleTon<PlayerMgr>.Instance.SetHeroLV(_Num, 1);
			SetScreen();
		}
	}
}
