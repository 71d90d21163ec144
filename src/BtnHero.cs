/*
 * Shows one hero's level and portrait on a button and focuses the camera on that hero when
 * clicked. SetHero stores the index that Update and OnClick read, and a negative index blanks the
 * button. SetHP sets the bar and picks the portrait shader.
 */
using UnityEngine;

public class BtnHero : MonoBehaviour
{
    public UILabel _Label;
    public UITexture _Texture;
    public UIProgressBar _ProgressBar;

    /// <summary>
    /// Stays 0 until SetHero runs, so Update shows hero 0's level before then.
    /// </summary>
    private int _H_IDX;

    void Update()
    {
        // The level is re-read every frame, so level changes show without calling SetHero again.
        if (_H_IDX >= 0)
        {
            _Label.text = string.Format("Lv {0}", SingleTon<PlayerMgr>.Instance.GetHeroLV(_H_IDX));
        }
    }

    public void SetHero(int _H_IDX)
    {
        this._H_IDX = _H_IDX;

        if (_H_IDX >= 0)
        {
            _Label.text = string.Format("Lv {0}", SingleTon<PlayerMgr>.Instance.GetHeroLV(_H_IDX));

            this._Texture.gameObject.SetActive(true);
            this._Texture.mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Hero", _H_IDX);
        }
        else
        {
            this._Label.text = string.Empty;
            this._Texture.gameObject.SetActive(false);
        }
    }

    public void SetHP(float _HP)
    {
        this._ProgressBar.value = _HP;

        // A bar value of exactly zero gets shader 1; any other value gets shader 0.
        if (this._ProgressBar.value == 0)
        {
            this._Texture.shader = SingleTon<SystemMgr>.Instance._Shader[1];
        }
        else
        {
            this._Texture.shader = SingleTon<SystemMgr>.Instance._Shader[0];
        }
    }

    void OnClick()
    {
        SingleTon<SystemMgr>.Instance._FX[0].Play();

        if (_H_IDX >= 0)
        {
            // A hero with an empty bar plays the click effect but does not move the camera.
            if (_ProgressBar.value > 0)
            {
                SingleTon<CameraMgr>.Instance.SetFocus(SingleTon<UnitMgr>.Instance.GetHero(_H_IDX));
            }
        }
    }
}
