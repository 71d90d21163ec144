/*
 * Tracks open popups as a stack and closes the top one on the Escape key. When no popup is open
 * and the language count is above zero, it shows the quit dialog instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupMgr : SingleTon<PopupMgr>
{
	List<GameObject> _PopupList = new List<GameObject>();

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			if(_PopupList.Count > 0)
			{
				_PopupList[_PopupList.Count-1].SendMessage("Click_Close");
			}
			else if(SingleTon<TableMgr>.Instance.GetLanguageCnt() > 0)
			{
				SingleTon<QuitMgr>.Instance.Show();
			}
		}
	}

	public int PopupCnt()
	{
		return _PopupList.Count;
	}
	
	public void AddPopup(GameObject _Popup)
	{
		if(_PopupList.Contains(_Popup) == false)
		{
			_PopupList.Add(_Popup);
		}
	}
	
	public void RemovePopup(GameObject _Popup)
	{
		_PopupList.Remove(_Popup);
	}
	
	public void ClearPopup()
	{
		// Closing from the last entry down keeps the indices valid even if a close handler removes
		// its own entry.
		for(int i = (_PopupList.Count-1);i >= 0;i--)
		{
			_PopupList[i].SendMessage("Click_Close");
		}
		_PopupList.Clear();
	}

}
