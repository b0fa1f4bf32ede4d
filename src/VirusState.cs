/// <summary>A virus's life: created, then moving, then (for some) exploding, then dead.</summary>
public enum VirusState
{
    Creating,
    Moving,
    Booming,
    InDeath,
}
