/*
 * Set records each target graphic with its colour, then scales its red, green and blue by the
 * factor, keeping alpha; Restore writes the recorded colours back and forgets them, and Reverse
 * calls it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Brightens an object's graphics (and its children's, when asked) by a factor while it is
/// pressed, and restores their colours on Reverse.
/// </summary>
public class HighLightMono : MonoBehaviour
{
    private List<Graphic> _graphics = new List<Graphic>();
    private List<Color> _colors = new List<Color>();

    public static void Set(GameObject go, float value, bool includeChildren)
    {
        HighLightMono mono = go.GetComponent<HighLightMono>();
        if (mono == null)
        {
            mono = go.AddComponent<HighLightMono>();
        }
        // Restoring first keeps a second Set from scaling already brightened colours, so two Sets
        // at 1.2 give 1.2 times, not 1.44.
        mono.Restore();
        Graphic[] graphics = includeChildren ? go.GetComponentsInChildren<Graphic>() : go.GetComponents<Graphic>();
        foreach (Graphic g in graphics)
        {
            mono._graphics.Add(g);
            mono._colors.Add(g.color);
            g.color = new Color(g.color.r * value, g.color.g * value, g.color.b * value, g.color.a);
        }
    }

    public static void Reverse(GameObject go, bool includeChildren)
    {
        HighLightMono mono = go.GetComponent<HighLightMono>();
        if (mono != null)
        {
            mono.Restore();
        }
    }

    private void Restore()
    {
        for (int i = 0; i < _graphics.Count; i++)
        {
            // Graphics destroyed since Set are skipped; the two lists grow together, so one index
            // pairs a graphic with its colour.
            if (_graphics[i] != null)
            {
                _graphics[i].color = _colors[i];
            }
        }
        _graphics.Clear();
        _colors.Clear();
    }
}
