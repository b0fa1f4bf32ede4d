/*
 * On Awake, hides every direct child and reactivates them after delayTime seconds, or activates
 * them at once when the delay is zero or negative.
 */
using UnityEngine;

public class DelayToShowChildren : MonoBehaviour {

    public float delayTime=0f;

    void Awake()
    {
        if(delayTime>0)
        {
            ToHideChildren();
            Invoke("ToShowChildren",delayTime);
        }
        else
        {
            ToShowChildren();
        }
    }

    void ToShowChildren()
    {
        // Only direct children are touched; deeper descendants keep their own active flags.
        for(int i=0;i<this.transform.childCount;i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void ToHideChildren()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
