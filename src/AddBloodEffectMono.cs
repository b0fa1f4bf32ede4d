using UnityEngine;

/// <summary>
/// The heal glow on a virus: its sprites show for the given time, then hide again.
/// </summary>
public class AddBloodEffectMono : MonoBehaviour
{
    private float _leftTime;

    void Awake()
    {
        Stop();
    }

    public void Play(float time)
    {
        _leftTime = time;
        SetShow(true);
    }

    public void Stop()
    {
        _leftTime = 0f;
        SetShow(false);
    }


    void Update()
    {
        if (_leftTime > 0f)
        {
            _leftTime -= Time.deltaTime;
            if (_leftTime <= 0f)
            {
                Stop();
            }
        }
    }

    private void SetShow(bool bShow)
    {
        foreach (SpriteRenderer render in GetComponentsInChildren<SpriteRenderer>(true))
        {
            render.enabled = bShow;
        }
    }
}
