using UnityEngine;

/// <summary>
/// T is the derived popup type, passed on to SingleTon.
/// </summary>
public class NormalPopup<T> : SingleTon<T>
{
	// PopupManager에 등록할지 확인하는 변수
	public bool _Escape;
	public GameObject[] _Visible;

	// 팝업이 활성화되면 PopupManager에 자신을 등록
	// 보여야하는 UI를 활성화
	protected void Open()
	{
		// Only popups with _Escape set are registered with PopupMgr; Close removes them under the
		// same check.
		if(_Escape == true)
			SingleTon<PopupMgr>.Instance.AddPopup(gameObject);

		for(int i=0; i<_Visible.Length; i++)
		{
			_Visible[i].SetActive(true);
		}
	}
	
	// 팝업이 비활성화되면  PopupManager에 등록을 해제
	// 보이는 UI를 비활성화
	protected void Close()
	{
		if(_Escape == true)
			SingleTon<PopupMgr>.Instance.RemovePopup(gameObject);

		for(int i=0; i<_Visible.Length; i++)
		{
			_Visible[i].SetActive(false);
		}
	}
}
