using UnityEngine;

/// <summary>
/// Camera that is placed over the screen area between topLeft and bottomRight, as seen from sourceCamera.
/// Its rect and orthographic size follow the size and aspect ratio of that area.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;

    public Transform topLeft;

    public Transform bottomRight;

    public float fullSize = 1f;

    Camera mCam;

    void Start()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Corners are converted to a normalized viewport rect. Y starts at the bottom-right
            // corner because screen y grows upward.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            // Orthographic size follows the rect's share of the screen height. For example,
            // fullSize 1 with a rect half the screen tall gives 0.5.
            float ratio = (fullSize * rect.height);

            // Each value is assigned only when it differs, so an unchanged layout leaves the
            // camera untouched.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != ratio) mCam.orthographicSize = ratio;
        }
    }
}
