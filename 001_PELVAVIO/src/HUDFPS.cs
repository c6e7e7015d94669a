/*
 * Measures frame rate. Update adds each frame's rate and, every updateInterval seconds, turns the
 * window's average into text that OnGUI draws when m_showGUI is set. A separate long tracking mode
 * keeps summing from StartFPSTracking until StopFPSTracking returns the average. The component
 * stays enabled only while the HUD or tracking is wanted, so Update stops running otherwise.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	#region public members
	public float updateInterval = 0.5f;
	#endregion
	#region private members

	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private string text;
	[SerializeField]
	private bool m_showGUI = false;
	private bool m_TrackFPSLong = false;
	private float m_fpsTrackingTimePassed = 0.0f;
	private float m_fpsTrackingFramesAccumulated = 0.0f;
	#endregion

	#region Monobehaviour functions

	private void Start()
	{
		// Starts the first averaging window.
		this.timeleft = this.updateInterval;
		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.AddMonoBehaviour<HUDFPS>(this);
		}
		// Caps the target frame rate at 60 whenever this component starts.
		Application.targetFrameRate = 60;
	}
	#endregion

	#region Public Members

	public void EnableHud(bool flag)
	{
		m_showGUI = flag;
		// Stays enabled while long tracking runs, even if the HUD is hidden.
		this.enabled = m_showGUI || m_TrackFPSLong;
	}

	public bool IsHudEnabled()
	{
		return m_showGUI;
	}

	public void StartFPSTracking()
	{
		m_TrackFPSLong = true;
		this.enabled = true;
		m_fpsTrackingTimePassed = 0.0f;
		m_fpsTrackingFramesAccumulated = 0.0f;
	}

	/// <summary>
	/// Returns the mean of the per-frame rates summed since StartFPSTracking. Frames at 0.02 s add
	/// 50 each, so 3 frames give 150 / 3 = 50. With zero frames the float division yields NaN.
	/// </summary>
	public float StopFPSTracking()
	{
		m_TrackFPSLong = false;
		this.enabled = m_TrackFPSLong || m_showGUI;
		DebugLog.Log("Tracked " + m_fpsTrackingFramesAccumulated + " Frames over " + m_fpsTrackingTimePassed + "  that nets to an avg fps from " + (m_fpsTrackingTimePassed / m_fpsTrackingFramesAccumulated));
		float result = m_fpsTrackingTimePassed / m_fpsTrackingFramesAccumulated;
		return result;
	}
	#endregion

	#region Private Members

	#endregion

	#region private Methods

	private void Update()
	{
		this.timeleft -= Time.deltaTime;
		// deltaTime already includes timeScale, so this equals 1 / real frame time. At 0.016 s
		// that is 62.5 even in slow motion. With timeScale 0, deltaTime is 0 and the division
		// gives NaN.
		this.accum += Time.timeScale / Time.deltaTime;
		++this.frames;
		if (m_TrackFPSLong)
		{
			m_fpsTrackingTimePassed += (Time.timeScale / Time.deltaTime);
			m_fpsTrackingFramesAccumulated += 1.0f;
		}
		// Interval ended - update GUI text and start new interval
		if (this.timeleft <= 0.0)
		{
			// display two fractional digits (f2 format)
			float fps = this.accum / this.frames;
			string format = System.String.Format("{0:F2} FPS", fps);
			this.text = format;

			// Resets the window. Any overshoot past zero is dropped, not carried into the next
			// window.
			this.timeleft = this.updateInterval;
			this.accum = 0.0f;
			this.frames = 0;
		}
	}

	private void OnGUI()
	{
		if (m_showGUI)
		{
			GUIStyle style = GUIStyle.none;

			style.normal.textColor = Color.red;
			// Font size follows screen height, so 1080 pixels gives 54.
			style.fontSize = Screen.height / 20;
			GUI.Label(new Rect(Screen.width - 250, 10, 100, 100), text, style);
		}
	}
	#endregion
}
