/*
 * Orbits and zooms a character preview from mouse or touch input. Each LateUpdate turns scroll,
 * left-drag, pinch or one-finger drag into yaw, pitch and a zoom factor. It writes these to
 * m_target's rotation and local z scale, and gives the render camera the same yaw at a fixed 10
 * degree pitch. While the parameter menu is open, a mouse over the right 250 pixels blocks all
 * input.
 */
using UnityEngine;
public class CharacterPreviewCamera : MonoBehaviour {
	public Transform m_target;
	public float m_xSpeed=150.0f;
	public float m_ySpeed=150.0f;
	public float m_angleYMax=80.0f;
	public float m_angleYMin;
	public float m_zoomSpeed;
	public Transform m_renderCamera;
	Vector2 m_rotation;
	public float m_distanceMin=0.33f;
	public float m_distanceMax = 3.0f;
	float m_currentZoom;
	public CharacterPreviewRoot m_previewRoot;
	Vector2 m_lastPosition;
	/// <summary>
	/// Start also replaces any inspector values of zoom speed and the distance limits with 1, 0.33
	/// and 3.
	/// </summary>
	void Start () {
		m_rotation.y = 30.0f;
		m_currentZoom=1.0f;
		m_zoomSpeed=1.0f;
		m_distanceMin=0.33f;
		m_distanceMax=3.0f;
	
	}
	
	void LateUpdate () {
		if(m_previewRoot.IsParamaterMenuOpen())
		{
			if(Input.mousePosition.x>Screen.width - 250)
				return;
		}
		if(SystemInfo.deviceType==DeviceType.Desktop)
		{
			m_currentZoom-=Input.GetAxis ("Mouse ScrollWheel")*m_zoomSpeed;
			m_currentZoom=Mathf.Clamp(m_currentZoom,m_distanceMin,m_distanceMax);
			m_target.transform.localScale=new Vector3(1,1,m_currentZoom);
		}
		if(SystemInfo.deviceType==DeviceType.Handheld&&Input.touchCount==2)
		{
			// Store both touches.
		      Touch touchZero = Input.GetTouch(0);
		      Touch touchOne = Input.GetTouch(1);
		
		      // Find the position in the previous frame of each touch.
		      Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
		      Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
		
		      // Find the magnitude of the vector (the distance) between the touches in each frame.
		      float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
		      float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
		
		      // Find the difference in the distances between each frame.
		      float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			m_currentZoom+=deltaMagnitudeDiff*0.05f;
			m_currentZoom=Mathf.Clamp(m_currentZoom,m_distanceMin,m_distanceMax);
			m_target.transform.localScale=new Vector3(1,1,m_currentZoom);
			// A pinch frame applies no rotation to the target or camera.
			return;
		}
		if(SystemInfo.deviceType==DeviceType.Desktop)
		{
			if (Input.GetMouseButton(0))
			{
				// The 0.02 factor gives degrees, so a Mouse X value of 1 at speed 150 adds 3
				// degrees of yaw.
				m_rotation.x += Input.GetAxis("Mouse X") * m_xSpeed * 0.02f;
				m_rotation.y -= Input.GetAxis("Mouse Y") * m_ySpeed * 0.02f;
			}
		}
		if(SystemInfo.deviceType==DeviceType.Handheld&&Input.touchCount>0)
		{
		      // Handle screen touches.
		      if (Input.GetTouch(0).phase == TouchPhase.Began) {
		         // The turn uses the touch's own frame delta, so a point left stale by a pinch
		         // cannot make the target jump.
		         m_lastPosition = Input.GetTouch(0).position;
		      }
		
		      else if (Input.GetTouch(0).phase == TouchPhase.Moved) {
			   Vector2 touchPosition = Input.GetTouch(0).position;
		         Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
		
		         m_rotation.x += deltaPosition.x * m_xSpeed * 0.02f;
			     m_rotation.y -= deltaPosition.y * m_ySpeed * 0.02f;
			
		         m_lastPosition = touchPosition;
		      }
		}
		m_rotation.y = ClampAngle(m_rotation.y, 0, m_angleYMax);
		Quaternion rotation = Quaternion.Euler(m_rotation.y, m_rotation.x, 0);
		m_target.transform.rotation = rotation;	
		rotation = Quaternion.Euler(10, m_rotation.x, 0);
		m_renderCamera.transform.rotation = rotation;
	}
	
	/// <summary>
	/// Wraps at most one 360 step before clamping, so 370 becomes 10 and a pitch of -30 is lifted
	/// to 0.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
