/*
 * Keeps a camera rig on a focused unit, sets the field of view from a stored zoom value each
 * frame, turns the rig with a tween, and can shake the camera for a while. Once no unit is in
 * focus, Update takes the hero from UnitMgr as soon as one exists. Shake restarts itself after
 * each fixed step until the shake time runs out, then puts the camera back at the position taken
 * in OnEnable.
 */
using UnityEngine;
using System.Collections;

public class CameraMgr : SingleTon<CameraMgr>
{
    public TweenRotation    _Tween;
    public Camera           _Camera;

    private UnitBase0 _Focus;
    private float _Shake = 0;
    private Vector3 _OriginalPosistion;
    private float _ShakeAmount = 0.05f;
    private float _DecreaseFactor = 1;


    void Update()
    {
        // Zoom maps linearly onto the field of view, so a zoom of 1 gives 40 degrees.
        _Camera.fieldOfView = SingleTon<PrefsMgr>.Instance.GetZoom() * 20 + 20;

        if (_Focus != null)
        {
            _Tween.transform.localPosition = _Focus.transform.localPosition;
        }
        else if (SingleTon<UnitMgr>.Instance.GetHeroCnt() > 0)
        {
            _Focus = SingleTon<UnitMgr>.Instance.GetHero();
        }
    }

    public void SetRotate(Vector3 _Rotate)
    {
        _Tween.from     = _Tween.transform.localRotation.eulerAngles;
        _Tween.to       = _Rotate;

        // Wraps the target yaw so the tween turns the short way: from 10 to 350 differs by 340, so
        // 350 becomes -10.
        if (_Tween.to.y - _Tween.from.y > 180)      _Tween.to.y -= 360;
        if (_Tween.to.y - _Tween.from.y < -180)     _Tween.to.y += 360;

        _Tween.ResetToBeginning();
        _Tween.PlayForward();
    }

    public void SetFocus(UnitBase0 _Unit)
    {
        _Focus      = _Unit;
    }


    public UnitBase0 GetFocus()
    {
        return _Focus;
    }

    void OnEnable()
    {
        _OriginalPosistion = _Camera.transform.localPosition;
    }

    public void SetShake(float _Value)
    {
        _Shake = _Value;
        // Stops the running chain before starting a new one, so repeated calls only reset the
        // remaining time.
        StopCoroutine("Shake");
        StartCoroutine("Shake");
    }

    IEnumerator Shake()
    {
        yield return new WaitForFixedUpdate();

        if (_Shake > 0)
        {
            // With a factor of 1, a value of 0.5 lasts about half a second.
            _Shake -= Time.deltaTime * _DecreaseFactor;

            _Camera.transform.localPosition = _OriginalPosistion + Random.insideUnitSphere * _ShakeAmount;
            StartCoroutine("Shake");
        }
        else
        {
            _Shake = 0.0f;
            _Camera.transform.localPosition = _OriginalPosistion;
        }
    }
}
