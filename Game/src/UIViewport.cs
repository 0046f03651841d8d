using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it possible to create regions of fullscreen backgrounds.
/// Create an empty game object and place it where the background's top-left corner should be,
/// then create another empty game object and place it where the background's bottom-right corner should be.
/// Drag these empty game objects into the appropriate top-left and bottom-right fields in the camera's inspector.
/// The camera's viewport rect is fitted each frame to the screen area between these two points as seen by
/// sourceCamera (the main camera if none is set). The camera is disabled while the top-left object is inactive.
/// 
/// You can create multiple boundary areas, one for each background, by creating more cameras with this script.
/// 
/// fullSize is multiplied by the viewport's relative height to give the camera's orthographic size.
/// </summary>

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

    void Start()
    {
        mCam = GetComponent<Camera>();
        if(sourceCamera == null) sourceCamera = Camera.main;
    }
 
    void LateUpdate()
    {
        // If either marker is unset, the camera keeps its last rect and enabled state.
        if (topLeft != null && bottomRight != null)
        {
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
    
                // Screen y grows upward, so the bottom-right marker gives the lower edge and the
                // height is top minus bottom. For example, tl (100,500) and br (300,200) on a
                // 1000x800 screen give x 0.1, y 0.25, width 0.2 and height 0.375.
                Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
                // With fullSize 1 and a height of 0.375, the orthographic size is 0.375.
                float size = fullSize * rect.height;
    
                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                mCam.enabled = true;
            }
            else mCam.enabled = false;
        }
    }
}
