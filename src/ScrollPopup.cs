using UnityEngine;

public class ScrollPopup<T> : SingleTon<T>
{
	// PopupManager에 등록할지 확인하는 변수
	public bool _Escape;
	public GameObject[] _Visible;
	public DynamicScroll[] _DynamicScroll;

	void Start()
	{
		//ScrollView 목록 초기화 및 컴포넌트 활성화
		for(int i=0; i<_DynamicScroll.Length; i++)
		{
			// The scroll object is activated before SetList, which walks the pool that its items
			// fill in their Awake.
			_DynamicScroll[i].gameObject.SetActive(true);
			
			_DynamicScroll[i].SetCnt(0);
			_DynamicScroll[i].SetList();
		}
	}

	// 팝업이 활성화되면 PopupManager에 자신을 등록
	// 보여야하는 UI를 활성화
	protected void Open()
	{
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

		// Close empties each list, so the next Open starts from no items until a count is set
		// again.
		for(int i=0; i<_DynamicScroll.Length; i++)
		{
			_DynamicScroll[i].SetCnt(0);
			_DynamicScroll[i].SetList();
		}
		
		for(int i=0; i<_Visible.Length; i++)
		{
			_Visible[i].SetActive(false);
		}
	}
}
