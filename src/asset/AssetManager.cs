/*
 * ClearAll hands off to Unity, which unloads only assets nothing still references.
 */
using UnityEngine;

namespace asset
{
    /// <summary>The game's loaded assets.</summary>
    public class AssetManager : Utils.Singleton<AssetManager>
    {
        public void ClearAll()
        {
            Resources.UnloadUnusedAssets();
        }
    }
}
