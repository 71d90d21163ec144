/*
 * Draw-result popup. Callers clear the lists with ResetList and queue each result with AddList
 * before Show; SetScreen shows one slot per result, blanks the art and starts the spin and scale
 * tweens. When the scale tween ends forward, TweenEnd fills in the art, stops the spin and closes
 * half a second later, going on to login in the Title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GachaMgr : NormalPopup<GachaMgr>
{
	public TweenRotation _TweenRotation;
	public TweenScale _TweenScale;
	public UITexture [] _Texture;
	public GameObject [] _ObjItemBG;
	public GameObject [] _ObjItem;

	#region ▶ Normal
	List<int> _CategoryList = new List<int>();
	List<int> _TypeList= new List<int>();
	#endregion

	//====================================================================

	public void Show()
	{
		Open();
		SetScreen();
	}

	public void SetScreen()
	{
		for(int i=0; i<_ObjItem.Length; i++)
		{
			// TweenEnd indexes _Texture and _ObjItemBG by result, so those arrays must be at least
			// as long as the list.
			_ObjItem[i].SetActive(i < _CategoryList.Count);
		}
		for(int i=0; i<_Texture.Length; i++)
		{
			_Texture[i].mainTexture = null;
			_ObjItemBG[i].SetActive(false);
		}
		_TweenRotation.gameObject.SetActive(true);
		_TweenRotation.style = UITweener.Style.Loop;
		_TweenRotation.ResetToBeginning();
		_TweenRotation.PlayForward();
		_TweenScale.ResetToBeginning();
		_TweenScale.PlayForward();
	}

	void Close()
	{
		base.Close();
		if(SceneManager.GetActiveScene().name == "Title")
		{
			SingleTon<TitleMgr>.Instance.Login();
		}
	}

	public void TweenEnd()
	{
		switch(_TweenScale.direction)
		{
		case AnimationOrTween.Direction.Forward:
			for(int i=0; i<_CategoryList.Count; i++)
			{
				switch(_CategoryList[i])
				{
				// Category 0 uses item art and 3 hero art; any other category gets no texture but
				// still shows its background.
				case 0:		_Texture[i].mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Item", _TypeList[i]);		break;
				case 3:		_Texture[i].mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Hero", _TypeList[i]);		break;
				}
				_ObjItemBG[i].SetActive(true);
			}
			_TweenRotation.gameObject.SetActive(false);
			_TweenRotation.style = UITweener.Style.Once;
			// Invoke finds Close by name, reaching this class's version with the Title check.
			Invoke("Close", 0.5f);
			break;
		case AnimationOrTween.Direction.Reverse:
			break;
		}
	}

	public void ResetList()
	{
		_CategoryList.Clear();
		_TypeList.Clear();
	}

	public void AddList(int _Category, int _Type)
	{
		_CategoryList.Add(_Category);
		_TypeList.Add(_Type);
	}
}
