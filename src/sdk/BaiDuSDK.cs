/// <summary>The statistics SDK: there is none to reach here, so starting it does nothing.</summary>
public class BaiDuSDK : Utils.Singleton<BaiDuSDK>
{
    public void Init()
    {
    }
}
