/*
 * Exposes a static event whose add and remove accessors combine handlers into one private delegate
 * field.
 */
using effect;
using Utils;

public class EffectDelegate
{
    public delegate void OnEffectEvent(EffectObject pEffectObject);
    static private OnEffectEvent onModelCreate;

    static public event OnEffectEvent OnModelCreateEvent
    {
        add { onModelCreate += value; }
        remove { onModelCreate -= value; }
    }
}
