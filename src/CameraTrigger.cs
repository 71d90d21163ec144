/*
 * Hides the renderers on an object and all its children while its collider stays inside this
 * trigger, and shows them again when it leaves.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
	void OnTriggerStay(Collider _Obj)
    {
        SetRenderersEnable(_Obj.transform, false);
    }

    void OnTriggerExit(Collider _Obj)
    {
        SetRenderersEnable(_Obj.transform, true);
    }

    /// <summary>
    /// Walks the whole child tree depth first.
    /// </summary>
    void SetRenderersEnable(Transform _Target, bool _IsEnable)
    {
        Renderer _Renderer = _Target.GetComponent<Renderer>();

        if (_Renderer != null)
        {
            _Renderer.enabled = _IsEnable;
        }

        for (int i = 0; i < _Target.childCount; ++i)
        {
            SetRenderersEnable(_Target.GetChild(i), _IsEnable);
        }
    }
}
