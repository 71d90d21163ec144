using UnityEngine;

public class DynamicScrollItem : MonoBehaviour
{
	protected DynamicScroll _Parent;
	protected int _Num;

	// 초기화
	void Awake()
	{
		// The item must be a grandchild of the DynamicScroll, under its grid; pool order is the
		// order in which items run Awake.
		_Parent = transform.parent.parent.GetComponent<DynamicScroll>();
		_Parent.AddList(this);
	}

	// Item의 값을 반환
	public int GetNum()
	{
		return _Num;
	}

	// 리스트에 실제 물리적인 순서를 재설정하는 메서드
	public void SetBinding(int _Num)
	{
		transform.SetSiblingIndex(_Num);
	}

	// 실제 보여질 Object의 이름을 변경하는 메서드
	public void SetName(int _Num)
	{
		name = _Num.ToString();
		this._Num = _Num;

		// Numbers at or beyond the count hide the item, and SetScreen runs only for items that are
		// shown.
		if(_Num < _Parent.GetCnt())
		{
			gameObject.SetActive(true);
			SetScreen();
		}
		else
		{
			gameObject.SetActive(false);
		}

	}

	public virtual void SetScreen()
	{

	}

	// 마우스를 클릭 했을시의 이벤트
	public virtual void OnClick()
	{

	}
}
