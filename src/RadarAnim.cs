using UnityEngine;

/// <summary>
/// A radar sweep: newAngle turns from beginAnlge to endAngle, m_Target shows it, and OnCompletion
/// is called when the sweep ends; Reset starts it again.
/// </summary>
[SLua.CustomLuaClass]
public class RadarAnim : MonoBehaviour
{
    public delegate void VoidDelegate();
    public VoidDelegate OnCompletion;

    public float beginAnlge = 0f;
    public float endAngle = 360f;
    public float newAngle;
    public GameObject m_Target;
    public bool IsMode2;
    public float enterAngle;
    public float MaskAngle;

    /// <summary>Degrees per second of the sweep.</summary>
    public float speed = 180f;

    private bool _playing = true;

    public static RadarAnim Get(GameObject go)
    {
        RadarAnim anim = go.GetComponent<RadarAnim>();
        if (anim == null)
        {
            anim = go.AddComponent<RadarAnim>();
        }
        return anim;
    }

    void Awake()
    {
        newAngle = beginAnlge;
    }

    public void Reset()
    {
        newAngle = beginAnlge;
        _playing = true;
    }

    void Update()
    {
        if (!_playing)
        {
            return;
        }
        newAngle = Mathf.MoveTowards(newAngle, endAngle, speed * Time.deltaTime);
        if (m_Target != null)
        {
            m_Target.transform.localEulerAngles = new Vector3(0, 0, newAngle);
        }
        if (newAngle == endAngle)
        {
            _playing = false;
            if (OnCompletion != null)
            {
                OnCompletion();
            }
        }
    }
}
