using UnityEngine;

/// <summary>
/// Add this camera script to have a camera that's always scaled to the specified height.
/// Size will be adjusted automatically is source camera's field of view or aspect ratio change.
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

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// The camera is hidden while the top-left anchor is inactive.
			if(topLeft.gameObject.activeInHierarchy){
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
				// Screen points become 0..1 viewport fractions. Screen y grows upward, so the
				// bottom-right y is the rect's bottom.
				Rect rect = new Rect(tl.x/Screen.width,br.y/Screen.height,(br.x-tl.x)/Screen.width,(tl.y-br.y)/Screen.height);
				// Scales with the rect height, e.g. fullSize 1 and a half-screen rect give size
				// 0.5.
				float val = fullSize*rect.height;
			
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != val) mCam.orthographicSize = val;
				mCam.enabled=true;			
			}else{
				mCam.enabled=false;			
			}
		}
	}
}
