namespace effect
{
    /// <summary>An effect instance, as EffectDelegate reports it.</summary>
    public class EffectObject
    {
    }
}
