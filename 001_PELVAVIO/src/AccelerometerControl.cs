using UnityEngine;

/// <summary>
/// Reads the device's tilt once initialised: Tilt is the smoothed acceleration on the screen's x
/// and y axes (-1 to 1), for views that lean with the device.
/// </summary>
public class AccelerometerControl : MonoBehaviour
{
    [SerializeField]
    private float m_Smoothing = 5f;

    private bool m_initialized;

    public Vector2 Tilt { get; private set; }

    public void Init()
    {
        m_initialized = true;
        Tilt = Vector2.zero;
    }

    protected void Update()
    {
        if (!m_initialized)
        {
            return;
        }

        Vector3 acceleration = Input.acceleration;
        Vector2 target = new Vector2(Mathf.Clamp(acceleration.x, -1f, 1f), Mathf.Clamp(acceleration.y, -1f, 1f));
        Tilt = Vector2.Lerp(Tilt, target, Mathf.Clamp01(m_Smoothing * Time.unscaledDeltaTime));
    }
}
