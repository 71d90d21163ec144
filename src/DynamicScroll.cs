/*
 * Recycles a fixed pool of item objects so that a scroll view can list more entries than it has
 * objects. Items join the pool through AddList, SetCnt sets the entry count, and SetList shows the
 * first items numbered from zero. Each FixedUpdate compares the panel position with thresholds
 * based on cell size. When a threshold is passed, CreateHead or CreateTail moves one row between
 * the ends of the linked list, renumbers it, and shifts the panel by one cell. Call SetLoop after
 * SetCnt, because SetLoop reads the count.
 */
using System;	// Enum
using System.Collections.Generic;
using UnityEngine;

public class DynamicScroll : MonoBehaviour
{
	private UIPanel _UIPanel;
	private UIScrollView _UIScrollView;
	private UIGrid _UIGrid;
	private SpringPanel _SpringPanel;

	// Loop 처리 여부를 설정
	private bool _Loop;

	// 생성할 Item의 Count를 설정
	private int _ItemCnt;

	// 현재의 위치
	private Vector3 _LocalPosition;
	
	// 현재의 오프셋
	private Vector2 _OffSet;

	// ShorSize의 베이스가 되는 값
	private float _SizeDelta;

	// ScrollItem의 목록
	private List<DynamicScrollItem> _ItemPool = new List<DynamicScrollItem>();

	// ScrollView에 표시할 ScrollItem의 목록
	private LinkedList<DynamicScrollItem> _ItemList = new LinkedList<DynamicScrollItem>();

	// 초기화
	private void Awake()
	{
		_UIPanel = GetComponent<UIPanel>();
		_UIScrollView = GetComponent<UIScrollView>();
		_UIGrid = GetComponentInChildren<UIGrid>();
		_SpringPanel = GetComponent<SpringPanel>();

		// With sorting off, Reposition lays children out in sibling order, which SetBinding sets
		// and which CreateHead and CreateTail rearrange.
		_UIGrid.sorting = UIGrid.Sorting.None;
	}

	// UIPanel을 제어하는 루틴
	private void FixedUpdate()
	{
		// Recycling runs only when there are more entries than shown items, or when looping; with
		// 20 entries and 8 items it runs, but with 8 and 8 it runs only if looping.
		if(_ItemCnt > _ItemList.Count || (_Loop == true && _ItemCnt >= _ItemList.Count))
		{
			// Horizontal은 x를 Vertical은 y를 움직이며 Loop 처리합니다.
			switch(_UIScrollView.movement)
			{
			case UIScrollView.Movement.Horizontal:
				switch(_UIGrid.pivot)
				{
				// A centered grid recycles once the panel drifts more than one cell from zero;
				// moving left past minus one cell width pulls items onto the tail.
				case UIWidget.Pivot.Center:
					if(_UIPanel.transform.localPosition.x < -_UIGrid.cellWidth)
						CreateTail();

					if(_UIPanel.transform.localPosition.x > _UIGrid.cellWidth)
						CreateHead();
					break;
				case UIWidget.Pivot.TopLeft:
					if(_UIPanel.transform.localPosition.x > -_UIGrid.cellWidth * 2)
						CreateHead();
					
					// Integer division gives the row count. With cellWidth 100, a pool of 12,
					// maxPerLine 2 and a view width of 300, the limit is -100*(6-2)+300 = -100, so
					// an x below -100 triggers CreateTail.
					if(_UIPanel.transform.localPosition.x < -_UIGrid.cellWidth * (_ItemPool.Count / _UIGrid.maxPerLine - 2) + _UIPanel.GetViewSize().x)
						CreateTail();
					break;
				}
				break;
			case UIScrollView.Movement.Vertical:
				switch(_UIGrid.pivot)
				{
				// Vertical signs are reversed from horizontal: a y below minus one cell height
				// adds to the head.
				case UIWidget.Pivot.Center:
					if(_UIPanel.transform.localPosition.y < -_UIGrid.cellHeight)
						CreateHead();
					
					if(_UIPanel.transform.localPosition.y > _UIGrid.cellHeight)
						CreateTail();
					break;
				case UIWidget.Pivot.TopLeft:
					if(_UIPanel.transform.localPosition.y < _UIGrid.cellHeight * 2)
						CreateHead();
					
					if(_UIPanel.transform.localPosition.y > _UIGrid.cellHeight * (_ItemPool.Count / _UIGrid.maxPerLine - 2) - _UIPanel.GetViewSize().y)
						CreateTail();
					break;
				}
				break;
			}
		}
	}

	// Item 목록에 추가
	public void AddList(DynamicScrollItem _Item)
	{
		_ItemPool.Add(_Item);
	}

	// Loop 처리 여부를 설정
	public void SetLoop(bool _OnOff)
	{
		// Item 갯수가 1이하일 경우에는 Loop 처리를 On할 수 없습니다.
		if(_ItemCnt <= 1)
			_Loop = false;
		else
			_Loop = _OnOff;
	}

	// ScrollItem의 갯수를 설정
	public void SetCnt(int _Cnt)
	{
		_ItemCnt = _Cnt;
	}

	// 생성할 Item의 Count를 얻기
	public int GetCnt()
	{
		return _ItemCnt;
	}

	// ScrollView에 표시합니다.
	public void SetList()
	{
		// Example: a pool of 10 with a count of 3 leaves items 0 to 2 active and named 0, 1 and 2,
		// with the other 7 hidden; a count of 0 hides them all.
		_ItemList.Clear();

		for(int i = 0; i < _ItemPool.Count; i++)
		{
			if(_ItemList.Count < _ItemCnt)
			{
				_ItemPool[i].gameObject.SetActive(true);
				_ItemList.AddLast(_ItemPool[i]);

				_ItemList.Last.Value.SetBinding(_ItemList.Count - 1);
				_ItemPool[i].SetName(_ItemList.Count - 1);
			}
			else
			{
				_ItemPool[i].gameObject.SetActive(false);
			}
		}

		Sorting();
	}

	// 위치를 초기화합니다
	public void PositionReset()
	{
		_LocalPosition = _UIPanel.transform.localPosition;
		_OffSet = _UIPanel.clipOffset;

		// ScrollType에 따라 초기화를 처리합니다.
		switch(_UIScrollView.movement)
		{
		case UIScrollView.Movement.Horizontal:
			_SpringPanel.target.x = 0;
			_LocalPosition.x = 0;
			_OffSet.x = 0;
			break;
		case UIScrollView.Movement.Vertical:
			_SpringPanel.target.y = 0;
			_LocalPosition.y = 0;
			_OffSet.y = 0;
			break;
		}

		_UIPanel.transform.localPosition = _LocalPosition;
		_UIPanel.clipOffset = _OffSet;
	}

	// 이전 스프링 처리를 합니다.
	public void SpringPrev()
	{
		// ScrollType에 따라 위치 계산을 다르게 처리합니다.
		switch(_UIScrollView.movement)
		{
		case UIScrollView.Movement.Horizontal:
			// Only the spring target moves here; SpringMove enables the SpringPanel so that it
			// travels there.
			_SpringPanel.target.x += _UIGrid.cellWidth;
			break;
		case UIScrollView.Movement.Vertical:
			_SpringPanel.target.y -= _UIGrid.cellHeight;
			break;
		}
	}
	
	// 다음 스프링 처리를 합니다.
	public void SpringNext()
	{
		// ScrollType에 따라 위치 계산을 다르게 처리합니다.
		switch(_UIScrollView.movement)
		{
		case UIScrollView.Movement.Horizontal:
			_SpringPanel.target.x -= _UIGrid.cellWidth;
			break;
		case UIScrollView.Movement.Vertical:
			_SpringPanel.target.y += _UIGrid.cellHeight;
			break;
		}
	}

	// 스프링 호출
	public void SpringMove()
	{
		_SpringPanel.enabled = true;
	}

	// 리스트 갱신
	private void Sorting()
	{
		_UIGrid.Reposition();
	}

	// 앞쪽에 오브젝트를 생성합니다.
	public void CreateHead()
	{
		// Without looping, the head stops at entry 0. Each pass of the loop moves the last item to
		// the front, maxPerLine times, which is one row.
		if(_ItemList.First.Value.GetNum() != 0 || _Loop == true)
		{
			for(int i = 0; i < _UIGrid.maxPerLine; i++)
			{
				_ItemList.Last.Value.SetBinding(0);

				// Example: a first item showing 5 gives 4; when looping with 20 entries, a first
				// item at 0 wraps to 19.
				int _Num = _ItemList.First.Value.GetNum() - 1;
				if(_Loop == true && _Num < 0)
					_Num = _ItemCnt - 1;

				_ItemList.Last.Value.SetName(_Num);

				_ItemList.AddFirst(_ItemList.Last.Value);
				_ItemList.RemoveLast();
			}

			_LocalPosition = _UIPanel.transform.localPosition;
			_OffSet = _UIPanel.clipOffset;

			// ScrollType에 따라 위치 계산을 다르게 처리합니다.
			switch(_UIScrollView.movement)
			{
			case UIScrollView.Movement.Horizontal:
				// Position, clip offset and spring target shift together by one cell to match the
				// moved row, so the spring target stays in step with the shifted panel.
				_LocalPosition.x -= _UIGrid.cellWidth;
				_OffSet.x += _UIGrid.cellWidth;
				_SpringPanel.target.x -= _UIGrid.cellWidth;
				break;
			case UIScrollView.Movement.Vertical:
				_LocalPosition.y += _UIGrid.cellHeight;
				_OffSet.y -= _UIGrid.cellHeight;
				_SpringPanel.target.y += _UIGrid.cellHeight;
				break;
			}

			_UIPanel.transform.localPosition = _LocalPosition;
			_UIPanel.clipOffset = _OffSet;
			
			Sorting();
		}
	}
	
	// 뒤쪽에 오브젝트를 생성합니다.
	public void CreateTail()
	{
		// Without looping, the tail stops once the last item shows entry _ItemCnt - 1.
		if(_ItemList.Last.Value.GetNum() < _ItemCnt - 1 || _Loop == true)
		{
			for(int i = 0; i < _UIGrid.maxPerLine; i++)
			{
				_ItemList.First.Value.SetBinding(_ItemList.Count - 1);

				// Example: a last item at 7 gives 8; looping with 20 entries, 19 wraps to 0.
				// SetName hides any item whose number is not below the count.
				int _Num = _ItemList.Last.Value.GetNum() + 1;
				if(_Loop == true && _Num >= _ItemCnt)
					_Num = 0;

				_ItemList.First.Value.SetName(_Num);

				_ItemList.AddLast(_ItemList.First.Value);
				_ItemList.RemoveFirst();
			}

			_LocalPosition = _UIPanel.transform.localPosition;
			_OffSet = _UIPanel.clipOffset;

			// ScrollType에 따라 위치 계산을 다르게 처리합니다.
			switch(_UIScrollView.movement)
			{
			case UIScrollView.Movement.Horizontal:
				_LocalPosition.x += _UIGrid.cellWidth;
				_OffSet.x -= _UIGrid.cellWidth;
				_SpringPanel.target.x += _UIGrid.cellWidth;
				break;
			case UIScrollView.Movement.Vertical:
				_LocalPosition.y -= _UIGrid.cellHeight;
				_OffSet.y += _UIGrid.cellHeight;
				_SpringPanel.target.y -= _UIGrid.cellHeight;
				break;
			}
			
			_UIPanel.transform.localPosition = _LocalPosition;
			_UIPanel.clipOffset = _OffSet;

			Sorting();
		}
	}
}
