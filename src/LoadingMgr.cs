/*
 * Loading popup whose coroutine, every 0.2 seconds, steps a counter through 0..7, shows sprite
 * frame counter % 4 and appends that many dots to a localized label. It then restarts itself by
 * name. TweenEnd bounces a position tween back and forth and mirrors the object on each return.
 */
using UnityEngine;
using System.Collections;

public class LoadingMgr : NormalPopup<LoadingMgr>
{
  public UILabel      _Label;
  public UISprite     _Sprite;
  public TweenPosition _TweenPosition;

  private int         _WaitingState;



  public void Show()
  {
    Open();

    // Stopping first keeps a single coroutine chain running when Show is called on an already open
    // popup.
    StopCoroutine("WaitingStart");
    StartCoroutine("WaitingStart");

    _TweenPosition.transform.localScale = Vector3.one;
    _TweenPosition.PlayForward();
  }

  public new void Close()
  {
    base.Close();

    StopCoroutine("WaitingStart");
  }

  IEnumerator WaitingStart()
  {
    yield return new WaitForSeconds(0.2f);

    if (++_WaitingState > 7)
    {
      _WaitingState = 0;
    }

    _Sprite.spriteName    = string.Format("ui_loadding_run_{0}", _WaitingState % 4);
    _Label.text           = SingleTon<TableMgr>.Instance.GetLanguage(_Label, 25);
    for (int i = 0; i < _WaitingState; ++i)
    {
      _Label.text         = string.Format("{0}{1}", _Label.text, ".");
    }

    StartCoroutine("WaitingStart");
  }

  public void TweenEnd()
  {
    switch (_TweenPosition.direction)
    {
      case AnimationOrTween.Direction.Forward:
        _TweenPosition.transform.localScale = new Vector3(-1f, 1f, 1f);
        _TweenPosition.PlayReverse();
        break;
      case AnimationOrTween.Direction.Reverse:
        _TweenPosition.transform.localScale = Vector3.one;
        _TweenPosition.PlayForward();
        break;
    }
  }
}
