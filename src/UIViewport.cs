using UnityEngine;

/// <summary>
/// Viewport camera. You can set its top-left and bottom-right using transforms.
/// This script calculates the appropriate rectangle and sets the camera's rect.
/// If you want to read more about the having multiple cameras across the scene in the fantastic Unity Forums:
/// http://forum.unity3d.com/threads/5532-2-cameras-in-the-scene-to-render-2D-and-3D-at-the-same-time-was-Re-Multiple-cameras-in-the-scene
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
		mCam = GetComponent<Camera>();
		
		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Only topLeft's active state decides whether the camera renders.
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Normalized viewport rect: x comes from topLeft and y from bottomRight, because
				// screen y grows upward. Example: tl (100,500), br (300,100) on a 400x600 screen
				// gives (0.25, 0.167, 0.5, 0.667).
				Rect cam = new Rect(
					tl.x / Screen.width,
					br.y / Screen.height,
					(br.x - tl.x) / Screen.width,
					(tl.y - br.y) / Screen.height);

				// Orthographic size scales with the rect height, so fullSize is the size for a
				// rect covering the whole screen.
				float screenHeight = fullSize * cam.height;

				if (cam != mCam.rect) mCam.rect = cam;
				if (mCam.orthographicSize != screenHeight) mCam.orthographicSize = screenHeight;

				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
