/*
 * Fits this camera's viewport to the screen area between topLeft and bottomRight as seen by
 * sourceCamera, also in edit mode, and scales orthographicSize by the rect height.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;


	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;;
		}
	}


	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Converts screen positions to 0-1 viewport units; on a 1000x1000 screen, tl (100,
			// 500) and br (300, 200) give x 0.1, y 0.2, width 0.2 and height 0.3.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float height = fullSize * rect.height;

			if (rect != mCam.rect)
			{
				mCam.rect = rect;
			}

			if (mCam.orthographicSize != height)
			{
				mCam.orthographicSize = height;
			}
		}
	}
}
