/*
 * Adds nothing to Singleton: subclasses get its lazily created, kept instance.
 */
namespace assetloader
{
    public class AssetSingleton<T> : Utils.Singleton<T> where T : AssetSingleton<T>
    {
    }
}
