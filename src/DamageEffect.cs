/*
 * Shows a floating text in a given color that faces the camera and drifts off in a random
 * direction. When the first position tween finishes playing forward, the effect hands itself back
 * to EffectMgr.
 */
using UnityEngine;

public class DamageEffect : MonoBehaviour
{
    public UILabel          _Label;
    public TweenPosition[]  _TweenPosition;
    public TweenRotation    _TweenRotation;

	public void Set(string _Text, Color _Color)
    {
        _Label.text         = _Text;
        _Label.color        = _Color;

        _Label.transform.LookAt(SingleTon<CameraMgr>.Instance._Camera.transform);

        _TweenPosition[0].from  = this.transform.position;
        // Moves the end point up to half a unit on x and z, while the y of the tween's end point
        // is left as it was.
        _TweenPosition[0].to.x  = _TweenPosition[0].from.x + Random.Range(-0.5f, 0.5f);
        _TweenPosition[0].to.z  = _TweenPosition[0].from.z + Random.Range(-0.5f, 0.5f);
        _TweenPosition[0].ResetToBeginning();
        _TweenPosition[0].PlayForward();

        _TweenPosition[1].ResetToBeginning();
        _TweenPosition[1].PlayForward();

        // Sets up a swing around z from -15 to 15 degrees, starting from the label's camera-facing
        // angle.
        _TweenRotation.to           = _TweenRotation.from = _Label.transform.eulerAngles;
        _TweenRotation.from.z       = -15;
        _TweenRotation.to.z         = 15;
    }

    public void TweenEnd()
    {
        // Reaching the end while playing in reverse does not remove the effect.
        if (_TweenPosition[0].direction == AnimationOrTween.Direction.Forward)
        {

            SingleTon<EffectMgr>.Instance.RemoveDamageEffect(this);
        }
    }
}
