/*
 * Deactivates its GameObject once the delay given to SetDelayTime has passed in fixed-timestep
 * time; a negative delay means idle, and the timer disarms after firing.
 */
using UnityEngine;

public class HideDelay : MonoBehaviour
{
    float fDelay = -1.0f;
    float usedTime = 0.0f;

    public void SetDelayTime(float fTime)
    {
        fDelay = fTime;
        usedTime = 0.0f;
    }
    
	void FixedUpdate ()
	{
        if (fDelay < 0.0f)
        {
            return;
        }
        usedTime += Time.fixedDeltaTime;
        if (usedTime >= fDelay)
        {
            gameObject.SetActive(false);
            fDelay = -1.0f;
            usedTime = 0.0f;
        }
    }
}
