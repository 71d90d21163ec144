/*
 * Fits this camera's viewport to the screen area between two world markers as the source camera
 * sees them, and scales its orthographic size with that area's height.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
	{
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
        if (topLeft != null && bottomRight != null)
        {
            var v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            var v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // On a 1000 by 1000 screen, markers at (100,500) and (300,200) give the rect (0.1,
            // 0.2, 0.2, 0.3).
            var r = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
            var s = fullSize * r.height;

            // Assigns only on change, which avoids setting the camera again every frame.
            if (r != mCam.rect) mCam.rect = r;
            if (mCam.orthographicSize != s) mCam.orthographicSize = s;
        }
    }
}
