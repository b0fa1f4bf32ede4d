/// <summary>The nType of the virus kinds that get their own parts in VirusData.InitMono.</summary>
public enum VirusType
{
    VirusType_CanDie_HaveBoom = 14,
    VirusType_Blood = 19,
    VirusType_CantTouch = 21,
    VirusType_BloodBag = 23,
}
