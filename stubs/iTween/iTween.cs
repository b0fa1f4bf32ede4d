// Stand-in for the iTween animation library: FadeTo fades the object's graphics and sprites (and
// its children's) to args["alpha"] over args["time"] seconds, after args["delay"].
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    float alpha, time, delay, elapsed;
    Graphic[] graphics;
    SpriteRenderer[] sprites;
    float[] fromGraphics, fromSprites;

    public static void FadeTo(GameObject target, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.alpha = Number(args, "alpha", 0f);
        t.time = Number(args, "time", 1f);
        t.delay = Number(args, "delay", 0f);
        t.graphics = target.GetComponentsInChildren<Graphic>();
        t.sprites = target.GetComponentsInChildren<SpriteRenderer>();
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args != null && args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (fromGraphics == null)
        {
            fromGraphics = System.Array.ConvertAll(graphics, g => g.color.a);
            fromSprites = System.Array.ConvertAll(sprites, s => s.color.a);
        }
        // The fade here is linear and any easetype argument is ignored, unlike iTween, which eases
        // by easeOutExpo unless told otherwise.
        float k = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
        for (int i = 0; i < graphics.Length; i++)
        {
            Color c = graphics[i].color;
            graphics[i].color = new Color(c.r, c.g, c.b, Mathf.Lerp(fromGraphics[i], alpha, k));
        }
        for (int i = 0; i < sprites.Length; i++)
        {
            Color c = sprites[i].color;
            sprites[i].color = new Color(c.r, c.g, c.b, Mathf.Lerp(fromSprites[i], alpha, k));
        }
        if (k >= 1f) Destroy(this);
    }
}
