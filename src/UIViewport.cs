/*
 * Fits this camera's viewport to the screen-space box between two world transforms as seen by a
 * source camera, and resizes its orthographic view to match, every LateUpdate.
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
    public float fullSize = 1.0f;
    
    Camera mCam;

    void Start ()
    {        
        mCam = GetComponent<Camera>();

        if (sourceCamera == null)
            sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen points are divided by screen size to get a normalized viewport rect. The
            // bottom edge comes from bottomRight because screen y grows upward, and the height is
            // tl.y minus br.y.
            Rect rect = new Rect(
                tl.x / Screen.width,
                br.y / Screen.height,
                (br.x - tl.x) / Screen.width,
                (tl.y - br.y) / Screen.height);

            // Orthographic size scales with the viewport height, so a rect half the screen tall
            // and fullSize 1 gives a size of 0.5.
            float size = fullSize * rect.height;

            // Values are only assigned when they differ from the camera's current ones.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
