namespace assetloader
{
    /// <summary>A load request: the asset's name, and a value the caller keeps with it.</summary>
    public class TaskBase
    {
        public string _taskName;
        public int _iParam;
    }
}
