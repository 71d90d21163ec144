/*
 * Store popup with four tabs. Show fills the localized labels and selects a tab, 1 by default.
 * Each tab click plays a sound and calls Tab, which rebuilds the scroll list using that tab's item
 * count. StoreItem rows call GetSelected to choose their table rows.
 */
using UnityEngine;

public class StoreMgr : ScrollPopup<StoreMgr>
{
  public UILabel[]    _Label;
  public UIButton[]   _Button;

  private int _Selected;



  public void Show(int _Store = 1)
  {
    Open();
    SetScreen(_Store);
  }

  void SetScreen(int _Store)
  {
    _Label[0].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], 128);
    _Label[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[1], 27);
    _Label[2].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[2], 28);
    _Label[3].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 271);
    _Label[4].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[4], 291);

    Tab(_Store);
  }



  public void Click_Close()
  {
    SingleTon<SystemMgr>.Instance._FX[0].Play();

    Close();
  }



  public void Click_Tab0()
  {
    SingleTon<SystemMgr>.Instance._FX[0].Play();

    Tab(0);
  }

  public void Click_Tab1()
  {
    SingleTon<SystemMgr>.Instance._FX[0].Play();

    Tab(1);
  }

  public void Click_Tab2()
  {
    SingleTon<SystemMgr>.Instance._FX[0].Play();

    Tab(2);
  }

  public void Click_Tab3()
  {
    SingleTon<SystemMgr>.Instance._FX[0].Play();

    Tab(3);
  }

  void Tab(int _Num)
  {
    // The old tab's button is reset before _Selected changes; if the order were reversed, the old
    // highlight would remain.
    _Button[_Selected].normalSprite = "ui_component_Menu_Box01";

    _Selected = _Num;
    _Button[_Selected].normalSprite = "Button0";

    // The list is rebuilt and scrolled back to the top, so each row's SetScreen reads the newly
    // selected tab.
    _DynamicScroll[0].SetCnt(SingleTon<TableMgr>.Instance.GetStoreCnt(_Selected));
    _DynamicScroll[0].SetList();
    _DynamicScroll[0].PositionReset();
  }



  public int GetSelected() {  return _Selected;  }
}
