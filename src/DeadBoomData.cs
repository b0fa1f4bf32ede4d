/*
 * Plays one death effect made of six frame animations and a smoke sprite. Init finds these
 * children once and parks the smoke far away. RePlay, called whenever the effect is reused,
 * restarts the animations and brings the smoke back fully opaque. Update, called each frame, fades
 * the smoke after 0.05 s and parks it again after 0.25 s. It returns false once actionTime (1 s by
 * default) has passed, so the owner can recycle the effect.
 */
using UnityEngine;

public class DeadBoomData
{
    public Transform obj;
    //子弹死亡特效
    public PListMonoSpriteRender plistBoom;
    public PListMonoSpriteRender plistLine1;
    public PListMonoSpriteRender plistLine2;
    public PListMonoSpriteRender plistLine3;
    public PListMonoSpriteRender plistLine4;
    public PListMonoSpriteRender plistLine5;
    public Transform tfSmoke;
    public SpriteRenderer smokeRender;

    public float actionTime = 1f;

    private float usedTime;
    private Vector3 posZero = Vector3.zero;
    private Vector3 posFarAway = new Vector3(9799, 0, 0);
    private Color color = Color.white;

    public void Init(Transform objEffect)
    {
        usedTime = 0;
        obj = objEffect;

        plistBoom = obj.Find("Boom").GetComponent<PListMonoSpriteRender>();
        plistLine1 = obj.Find("Lines/Line1").GetComponent<PListMonoSpriteRender>();
        plistLine2 = obj.Find("Lines/Line2").GetComponent<PListMonoSpriteRender>();
        plistLine3 = obj.Find("Lines/Line3").GetComponent<PListMonoSpriteRender>();
        plistLine4 = obj.Find("Lines/Line4").GetComponent<PListMonoSpriteRender>();
        plistLine5 = obj.Find("Lines/Line5").GetComponent<PListMonoSpriteRender>();
        tfSmoke = obj.Find("Smoke1");
        smokeRender = tfSmoke.GetComponent<SpriteRenderer>();
        tfSmoke.localPosition = posFarAway;
    }

    public void RePlay()
    {
        usedTime = 0;
        tfSmoke.localPosition = posZero;
        plistBoom.Play(true, 1);
        plistLine1.Play(true, 1);
        plistLine2.Play(true, 1);
        plistLine3.Play(true, 1);
        plistLine4.Play(true, 1);
        plistLine5.Play(true, 1);

        color.a = 1;
        smokeRender.color = color;
    }

    public bool Update(float deltaTime)
    {
        // A missing object reports finished, so the owner returns it to the pool.
        if (obj == null)
        {
            return false;
        }

        if (usedTime > actionTime)
        {
            return false;
        }

        if (usedTime > 0.25f)
        {
            tfSmoke.localPosition = posFarAway;
        }
        else if (usedTime > 0.05f)
        {
            // Alpha is 1 − 3t: 0.7 at 0.1 s and 0.25 at 0.25 s, after which the smoke is parked.
            // The times checked are from before this frame's delta is added.
            color.a = 1 - usedTime * 3;
            smokeRender.color = color;
        }

        usedTime += deltaTime;

        return true;
    }
}
