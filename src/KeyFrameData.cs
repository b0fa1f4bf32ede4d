/// <summary>A key of FaSheBingDuMono's pulse: the value reached after time seconds, or an event.</summary>
public class KeyFrameData
{
    public float time;
    public float value;
    public bool isEvent;
}
